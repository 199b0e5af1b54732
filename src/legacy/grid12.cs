/*
 * A grid that deals only shapes 5 and 6 (S and Z), because rnd.Next(2) gives 0 or 1 and adding 5
 * moves it onto those values. The game ends when a promoted piece fails CanMove().
 */
using System;

namespace main
{
    public class grid12 : grid_class
    {
        public grid12(level_class parent)
            : base(parent)
        {
            piece = new figure((FigureType) (rnd.Next(2) + 5), this);
            next = new figure((FigureType) (rnd.Next(2) + 5), this);
        }

        protected override void figure_switch()
        {
            piece = next;
            next = new figure((FigureType) (rnd.Next(2) + 5), this);
            if (!piece.CanMove())
            {
                System.Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }
    }
}
