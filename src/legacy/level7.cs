/*
 * Level set-up that pairs a junk grid of non-rotating pieces with a background texture,
 * description text and a three-line goal. draw_bg only tunes a detail counter from the frame rate
 * and balances its OpenGL state pushes and pops.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level7_class : level_class
    {
        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;


        public level7_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new grid_junk(this);
            // Example: difficulty 2 gives 5.0e6 / 1.5 = 3333333, and difficulty 1 gives 6666667.
            grid.dropSpeed = (int)Math.Round(5.0e6 / (level_difficulty * 0.75));
            bg_texture = new texture("level7\\junkyard.png", Gl.GL_NEAREST);
            level_desc = "Junk Collector";
            level_para = "" +
                "Pile it high!\n" +
                "\n" +
                "You figure out\n" +
                "what to do with these\n" +
                "broken figures.\n" +
                "\n" +
                "Someone threw them out\n" +
                "because they don't\n" +
                "turn anymore.";

            level_goal_desc = "Get a mere 3 lines";
            lines_required = 3;
        }


        protected override void draw_bg()
        {
            // detail rises by one per frame above 60 fps up to max_detail and falls by one per
            // frame below 30 fps. Because the lower test is >=, it can reach min_detail - 1.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // Matrix and attributes are pushed, modes are set, and both are popped again with
            // nothing drawn in between.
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
