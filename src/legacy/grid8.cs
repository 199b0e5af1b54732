/*
 * A grid that deals only figure8 pieces, which level8 relies on when it casts grid.piece.
 * Switching promotes the preview piece and flags the game done if CanMove() fails for it.
 */
using System;

namespace main
{
    public class grid8 : grid_class
    {
        public grid8(level_class parent)
            : base(parent)
        {
            piece = new figure8((FigureType)rnd.Next(7), this);
            next = new figure8((FigureType)rnd.Next(7), this);
        }

        protected override void figure_switch()
        {
            piece = next;
            next = new figure8((FigureType)rnd.Next(7), this);
            if (!piece.CanMove())
            {
                System.Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }
    }
}
