/*
 * A grid9 variant that deals boulder pieces and whose timed event shifts one random row a cell
 * left or right, then nudges the view sideways. As in grid9, a shift that leaves the current piece
 * failing CanMove is undone and another row is tried. Each event shortens the interval by 500000
 * ticks while it is above 5000000.
 */
using System;

namespace main
{
    public class grid11 : grid9
    {
        public grid11(level_class parent, int special_event)
            : base(parent, special_event)
        {
            piece = new figure_boulder((FigureType)rnd.Next(7), this);
            next = new figure_boulder((FigureType)rnd.Next(7), this);
        }


        protected override void special_events()
        {
            if (System.DateTime.Now.Ticks - timer > special_event)
            {
                timer = System.DateTime.Now.Ticks;
                int line = rnd.Next(get_sizey());
                // dir 0 rotates the row right and dir 1 rotates it left; the shake's sign follows
                // dir.
                int dir = rnd.Next(2);

                if (dir == 0)
                {
                    while (!shift_right(line))
                        line = rnd.Next(get_sizey());
                }
                else
                    while (!shift_left(line))
                        line = rnd.Next(get_sizey());

                //now shake everything
                float shake = 5000000L / special_event;
                // The shake size is 5000000 divided by the interval, so shorter intervals give
                // bigger nudges. Example: 1062500 gives 4, made negative for left shifts.
                if (dir == 1)
                    shake = -shake;

                // Applied to the current OpenGL matrix, so it moves along x whatever is drawn
                // after it under that matrix.
                Tao.OpenGl.Gl.glTranslatef(shake, 0, 0);

                if (special_event > 5000000)
                    special_event -= 500000;
            }
        }



        /// <summary>
        /// Promotes the preview piece and deals a new boulder; if CanMove() fails for the promoted
        /// piece, the game is flagged done.
        /// </summary>
        protected override void figure_switch()
        {
            piece = next;
            next = new figure_boulder((FigureType)rnd.Next(7), this);
            if (!piece.CanMove())
            {
                System.Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }
    }
}
