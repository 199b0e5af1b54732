/*
 * A grid with a gate row at height 10, built of dark invincible squares in every column except 3
 * to 6, which leaves a four-wide opening. On a timer the whole gate row rotates one cell right
 * with wrap, so the opening drifts across the board. destroyLine keeps gate_height in step when
 * rows below the gate are cleared.
 */
using System;

namespace main
{
    public class grid_gate : grid_class
    {
        /// <summary>
        /// The tick count at the last gate step.
        /// </summary>
        long timer;

        /// <summary>
        /// Copied from special_event once in the constructor, so later changes to special_event do
        /// not change the gate's speed.
        /// </summary>
        private long delay_gate_move;

        private int gate_height = 10;
        private color dark = new color(0.1f, 0.1f, 0.1f, 1.0f);

        private texture gate_block = new texture("\\square_invinsible.png");

        public grid_gate(level_class parent, long special) : base(parent, special)
        {
            timer = DateTime.Now.Ticks;
            delay_gate_move = special_event;

            for (int x = 0; x < get_sizex(); x++)
            {
                // Columns 0 to 2 and 7 onward become gate blocks; columns 3 to 6 stay empty as the
                // opening.
                if ((x < 3) || (x > 6))
                {
                    square[x, gate_height].full = true;
                    square[x, gate_height].color = dark;
                    square[x, gate_height].texture_id = gate_block.gl_id;
                    square[x, gate_height].invinsible = true;
                }
            }
        }

        protected override void special_events()
        {
            square_class tempsquare;

            if (DateTime.Now.Ticks - timer > delay_gate_move)
            {
                timer = DateTime.Now.Ticks;
                // Right rotation with wrap: the last cell object moves to column 0 and every other
                // cell moves one place right.
                tempsquare = square[(get_sizex() - 1), gate_height];

                for (int x = get_sizex() - 1; x > 0; x--)
                {
                    square[x, gate_height] = square[x - 1, gate_height];
                }
                square[0, gate_height] = tempsquare;
            }
        }

        public override void close()
        {
            base.close();
            gate_block.close();
        }

        /// <summary>
        /// Down is +1 in y, so a larger line index lies below the gate. gate_height is incremented
        /// before the base removal so it keeps pointing at the gate if that removal moves the rows
        /// above down by one.
        /// </summary>
        protected override void destroyLine(int line)
        {
            if (line > gate_height)
                gate_height++;
            base.destroyLine(line);
        }

    }
}
