/*
 * Second level: pieces change shape instead of rotating, over a spinning fan of colored triangles.
 * grid_switcher makes every piece a figure_switcher, both at construction and whenever a new
 * preview piece is made. figure_switcher.Rotate replaces the shape with a random different one and
 * keeps the old shape if the new one does not fit.
 */
using System;
using Tao.OpenGl;
namespace main
{
    public class figure_switcher : figure
    {
        private Random rnd;
        public figure_switcher(FigureType newtype, grid_class parent)
            : base(newtype, parent)
        {
            rnd = new Random();
        }
        public override void Rotate(RotateDirection direction)
        {
            FigureType old = type;
            // The offset 1 + Next(6) is 1 to 6, so the result mod 7 always differs from the old
            // type; type 3 with Next returning 5 gives (3 + 1 + 5) % 7 = 2.
            type = (FigureType)((((int)type + 1) + rnd.Next(6)) % 7);
            Initialize_Blocks();
            if (!CanMove())
            {
                type = old;
                Initialize_Blocks();
            }
        }
    }
    public class grid_switcher : grid_class
    {
        public grid_switcher(level_class parent)
            : base(parent)
        {
            // The base constructor already made plain figures; these replace them so the first two
            // pieces change shape too.
            piece = new figure_switcher((FigureType)rnd.Next(7), this);
            next = new figure_switcher((FigureType)rnd.Next(7), this);
        }
        protected override void figure_switch() //switch figures
        {
            piece = next; //switch in next
            next = new figure_switcher((FigureType)rnd.Next(7), this); //create new block
            if (!piece.CanMove())
            {
                Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }
    }
    public class level2_class : main.level_class
    {
        private long lastMs;
        private float angle;
        private float triangles = 0;
        private int maxtriangles =360;
        public level2_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            bg_texture = new main.texture("level2\\plan9.png");
            level_desc = "It came from outer space";
            level_para = "Things are not what\nthey seem.\n\nWatch out!";
            level_goal_desc = "Get 5 lines";
            lines_required = 5;
            grid = new main.grid_switcher(this);
            grid.dropSpeed = (int)Math.Round(5000000f / (level_difficulty * 0.75));
        }
        protected override void draw_bg() //draw the background
        {
            // The triangle count follows fps and is clamped to the range 60 to 360.
            if (fps > 50)
                maxtriangles++;
            else if (fps < 30)
                maxtriangles--;

            if (maxtriangles > 360)
                maxtriangles = 360;
            else if (maxtriangles < 60)
                maxtriangles = 60;
            float i = 0;
            // The first frame measures no elapsed time; later frames turn ticks into milliseconds
            // at 10,000 ticks per ms.
            if (lastMs == 0)
                lastMs = DateTime.Now.Ticks;

            long thisMs = DateTime.Now.Ticks;
            long milliSec = (thisMs - lastMs) / 10000;
            lastMs = thisMs;


            Gl.glPushMatrix();
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glLoadIdentity();
            Gl.glTranslatef(0, 0, 2.1f);
            Gl.glRotatef(angle, 0, 1, 0);
            long count = (long)Math.Abs(Math.Round(Math.Sin((triangles/100)) *  maxtriangles));
            count = maxtriangles;
            // Rotations are not reset between triangles, so each triangle's transform builds on
            // the previous one. 360 / maxtriangles is integer division: 100 triangles step by 3
            // degrees, 360 step by 1.
            for (i = 0; i < count; i += 1)
            {
                Gl.glRotatef(90, 0, 0, 1);
                Gl.glRotatef(90, 1, 1, 0);
                Gl.glRotatef(i * (360 / maxtriangles), 0.0f, 1.0f, 0.0f);
                Gl.glTranslatef(0.0f, 0.001f, 0f);
                Gl.glBegin(Gl.GL_TRIANGLES);

                // Each vertex's color strength scales with lines + 1 and oscillates with the
                // triangles counter, at three different rates.
                Gl.glColor4f((float)Math.Sin(triangles/100) * (lines+1), 0, 0, 0.5f);
                Gl.glVertex3f( 0, 1,  1);

                Gl.glColor4f(0, (float)Math.Sin(triangles/1000) * (lines + 1), 0, 0.5f);
                Gl.glVertex3f(-1, -1,  1);

                Gl.glColor4f(0, 0, (float)(Math.Sin(triangles/10000) * (lines + 1)), 0.5f);
                Gl.glVertex3f( 1, -1,  1);

                Gl.glEnd();
            }
            // triangles advances one unit per 5 ms and angle one degree per 132 ms, so the
            // animation speed does not depend on frame rate.
            triangles+= milliSec / 5f;
            angle += milliSec / 132f;
            Gl.glPopAttrib();
            Gl.glPopMatrix();
        }
    }
}
