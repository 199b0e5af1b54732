/*
 * A grid whose timed event rotates one random row a cell to the right, wrapping the end cell
 * around. Each shift is tested against the current piece with CanMove and undone on failure, and
 * the event keeps drawing rows until one shift sticks. The timer, the interval (special_event, in
 * DateTime ticks of 100 ns) and both shift helpers are reused by grid11.
 */
using System;

namespace main
{
    public class grid9 : grid_class
    {
        /// <summary>
        /// The tick count at the last event. An event fires once more than special_event ticks have
        /// passed since then.
        /// </summary>
        protected long timer;

        public grid9(level_class parent, long special)
            : base(parent, special)
        {
            timer = System.DateTime.Now.Ticks;
        }


        /// <summary>
        /// Rotates row 'height' right with wrap, so for width 4, [a,b,c,d] becomes [d,a,b,c]. If
        /// the current piece then fails CanMove, the row is rotated back and false is returned;
        /// otherwise it returns true.
        /// </summary>
        protected bool shift_right(int height)
        {
            square_class tempsquare = square[get_sizex() - 1, height];

            for (int x = get_sizex() - 1; x > 0; x--)
            {
                square[x, height] = square[x - 1, height];
            }
            square[0, height] = tempsquare;

            // A left rotation undoes the right rotation exactly, bringing back [a,b,c,d].
            if (!piece.CanMove())
            {
                tempsquare = square[0, height];
                for (int x = 0; x < get_sizex() - 1; x++)
                {
                    square[x, height] = square[x + 1, height];
                }

                square[get_sizex() - 1, height] = tempsquare;
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Mirror of shift_right: [a,b,c,d] becomes [b,c,d,a], and the row is restored with false
        /// returned if the piece is then blocked.
        /// </summary>
        protected bool shift_left(int height)
        {
            square_class tempsquare = square[0, height];

            for (int x = 0; x < get_sizex() - 1; x++)
            {
                square[x, height] = square[x + 1, height];
            }
            square[get_sizex() - 1, height] = tempsquare;

            if (!piece.CanMove())
            {
                tempsquare = square[get_sizex() - 1, height];
                for (int x = get_sizex() - 1; x > 0; x--)
                {
                    square[x, height] = square[x - 1, height];
                }

                square[0, height] = tempsquare;
                return false;
            }
            else
                return true;
        }

        protected override void special_events()
        {
            if (System.DateTime.Now.Ticks - timer > special_event)
            {
                timer = System.DateTime.Now.Ticks;

                int line = rnd.Next(get_sizey());
                // A new random row is drawn each time a shift is undone.
                while (!shift_right(line))
                    line = rnd.Next(get_sizey());

                // Events speed up by 500000 ticks (50 ms) while the interval is above 5000000.
                // Example: level9 at difficulty 2 starts at 20000000 and stops at 5000000 after 30
                // events, while level10's 750000 never changes.
                if (special_event > 5000000)
                    special_event -= 500000;

            }
        }

        public override void close()
        {
            base.close();
        }
    }
}
