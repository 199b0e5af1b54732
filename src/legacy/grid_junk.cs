/*
 * A grid that deals only non-rotating figure_junk pieces and sets dropSpeed to 5000000, which
 * level7 overwrites right after construction. The game is flagged done when a promoted piece fails
 * CanMove().
 */
using System;

namespace main
{
    public class grid_junk : grid_class
    {
        public grid_junk(level_class parent)
            : base(parent)
        {
            piece = new figure_junk((FigureType)rnd.Next(7), this);
            next = new figure_junk((FigureType)rnd.Next(7), this);
            dropSpeed = 5000000;
        }

        protected override void figure_switch()
        {
            piece = next;
            next = new figure_junk((FigureType)rnd.Next(7), this);
            if (!piece.CanMove())
            {
                System.Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }
    }
}
