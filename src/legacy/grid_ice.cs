/*
 * A grid whose timed event pushes one random column up by a cell and puts an ice square at the
 * bottom, then rechecks lines. The cell object taken from the top row is reused as the new ice
 * block. The interval shrinks by 500000 ticks per event while it is above 500000.
 */
using System;


namespace main
{
    public class grid_ice : grid_class
    {
        long timer;
        color dark = new color(0.1f, 0.1f, 0.1f, 1.0f);

        private texture ice_block = new texture("\\square_ice.png", Tao.OpenGl.Gl.GL_NEAREST);

        public grid_ice(level_class parent, long special) : base(parent, special)
        {
            timer =  System.DateTime.Now.Ticks;
        }

        protected override void special_events()
        {
            if (System.DateTime.Now.Ticks - timer > special_event)
            {
                // Example: 50000000 ticks drops to 49500000 after the first event.
                if (special_event > 500000) special_event -= 500000; 
                timer = System.DateTime.Now.Ticks;
                int width_empty = rnd.Next(get_sizex());

                // Whatever the top cell held is overwritten when it is reused below.
                square_class tempsquare = square[width_empty, 0];

                for (int height = 0; height < get_sizey() - 1; height++)
                {
                    // Each cell takes the object from the row under it, moving the column up by
                    // one.
                    square[width_empty, height] = square[width_empty, height + 1];
                }

                tempsquare.full = true;
                tempsquare.color = new color(1.0f, 1.0f, 1.0f, 0.95f);
                tempsquare.texture_id = ice_block.gl_id;
                tempsquare.invinsible = true;

                square[width_empty, get_sizey() - 1] = tempsquare;

                // Rerun because the column's contents have moved.
                checkForLines();
            }
        }

        public override void close()
        {
            base.close();
            // Releases the ice texture after the base grid has closed.
            ice_block.close();

        }
    }
}
