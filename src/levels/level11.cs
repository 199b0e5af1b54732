/*
 * Level set-up on a grid11, where random row shifts and sideways shakes come at an interval taken
 * from the difficulty. Two lines are required.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level11_class : level_class
    {
        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;

        public level11_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            // 2500000 / level_difficulty is integer division, done before the 0.85 factor.
            // Example: difficulty 2 gives 1250000 * 0.85 = 1062500 ticks. Below 5000000 grid11
            // never shortens it, so the shake stays at 4 units.
            grid = new grid11(this, (int)Math.Round(2500000 / (level_difficulty) * 0.85));

            // Same formula as level10: difficulty 2 gives 5000000.
            grid.dropSpeed = (int)Math.Round(7.5e6 / (level_difficulty * 0.75));
            bg_texture = new texture("level11\\earthquake.png", Gl.GL_NEAREST);
            level_desc = "Earthquake!";
            level_para = "" +
                "Everything has the\n" +
                "shakes!\n" +
                "\n" +
                "Try and get the peices\n" +
                "where they belong!\n" +
                "The intensity increases\n" +
                "over time, so\n" +
                "work quickly.";

            level_goal_desc = "Get 2 lines";
            lines_required = 2;
        }


        protected override void draw_bg()
        {
            // detail climbs above 60 fps and falls below 30 fps.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // Nothing is drawn between the pushes and the pops.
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
