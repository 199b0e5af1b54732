/*
 * Level set-up on grid_gate, whose gate steps come at an interval taken from the difficulty, with
 * a background, text and a five-line goal. draw_bg only tunes detail from the frame rate.
 */
using System;

using Tao.OpenGl;

namespace main
{
    public class level5_class : level_class
    {
        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;


        public level5_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            // Gate interval example: difficulty 2 gives 1.0e7 / 1.0 = 10000000 ticks, one gate
            // step per second, and difficulty 4 gives 5000000.
            grid = new grid_gate(this, (int)Math.Round(1.0e7 / (level_difficulty * 0.5)));
            // Example: difficulty 2 gives 3333333.
            grid.dropSpeed = (int)Math.Round(5.0e6 / (level_difficulty * 0.75));
            bg_texture = new texture("level5\\black_gate.png", Gl.GL_NEAREST);
            level_desc = "The Black Gate";
            level_para = "An evil force is making\nyour work difficult.\nDon't get stuck in\nthe gate!";
            level_goal_desc = "Get 5 lines";
            lines_required = 5;
        }


        protected override void draw_bg()
        {
            // detail rises above 60 fps and falls below 30 fps.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // Push and pop stay balanced, with nothing drawn in between.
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
