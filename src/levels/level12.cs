/*
 * Level set-up on grid12, which deals only S and Z pieces; it uses the fastest drop formula of
 * these levels and requires five lines.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level12_class : level_class
    {
        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;

        public level12_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new grid12(this);

            // Example: difficulty 2 gives 3.0e6 / 1.5 = 2000000, and difficulty 1 gives 4000000.
            grid.dropSpeed = (int)Math.Round(3.0e6 / (level_difficulty * 0.75));
            bg_texture = new texture("level12\\zs.png");
            level_desc = "Z and S";
            level_para = "" +
                "Hope you like these\n" +
                "two pieces.";

            level_goal_desc = "Get 5 lines";
            lines_required = 5;
        }


        protected override void draw_bg()
        {
            // Frame-rate feedback for detail, as in the other levels.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // A balanced push and pop with nothing drawn in between.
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
