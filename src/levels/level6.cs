/*
 * Level set-up on grid_ice, which pushes a random column up and adds an ice square on a shrinking
 * timer. Five lines are required. dropSpeed is not set here.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level6_class : level_class
    {

        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;


        public level6_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            // This uses the base difficulty field plus one, not level_difficulty. Example:
            // difficulty 1 gives 50.0e6 / 1.0 = 50000000 ticks (5 s) before the first ice push,
            // and grid_ice then takes 500000 off per event.
            grid = new grid_ice(this, (int)Math.Round(50.0e6 / ((difficulty + 1) * 0.5)));
            bg_texture = new texture("level6\\icefield.png", Gl.GL_NEAREST);
            level_desc = "The Day After Tomorrow";
            level_para = "" +
                "You have two days\n" +
                "before the next ice\n" +
                "age.\n" +
                "\n" +
                "Work quickly!\n" +
                "\n" +
                "Note that you\n" +
                "cannot complete\n" +
                "lines with ice\n" +
                "blocks.";

            level_goal_desc = "Get 5 lines";
            lines_required = 5;
        }


        protected override void draw_bg()
        {
            // Frame-rate feedback moves detail by one per frame.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // A balanced push and pop with no drawing between.
            Gl.glPushMatrix();
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glLoadIdentity();
            Gl.glPopAttrib();
            Gl.glPopMatrix();
        }
    }
}
