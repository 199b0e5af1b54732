/*
 * A dark level on a plain classic-textured grid. Each draw counts frames from the last second,
 * draws the background and status, tilts or shifts the view, then either starts a light flash or
 * sets up two lights from the current light and darkness values before drawing the board and grid.
 * Clearing lines resets darkness to 50 and forces a flash on the next frame. Each flash raises
 * darkness in growing steps, which dims the diffuse light and lengthens the random gap before the
 * next flash.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level13_class : level_class
    {
        /// <summary>
        /// Used only for the random delay between flashes.
        /// </summary>
        protected System.Random rnd;
        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;

        /// <summary>
        /// The tick deadline for the next flash. Setting it to 0 forces a flash on the next draw.
        /// </summary>
        protected long lighttimer = DateTime.Now.Ticks;
        /// <summary>
        /// Set to 1 on each flash, then multiplied by the decay ratio on every frame without a
        /// flash.
        /// </summary>
        protected float light = 0.0f;
        /// <summary>
        /// Grows on each flash; diffuse brightness is 50 / darkness.
        /// </summary>
        protected float darkness = 0.0f;
        /// <summary>
        /// The last value of lines seen, so a reset happens once per increase.
        /// </summary>
        protected int lightlines = 0;
        /// <summary>
        /// Lighting stays off until a flash finds darkness at 50 or more, which clears this flag.
        /// </summary>
        protected bool first = true;

        public level13_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new grid_class(this, "square_classic.png");
            grid.dropSpeed = (int)Math.Round(5.0e6 / (level_difficulty * 0.75));

            bg_texture = new texture("level13\\dark_hallway.png", Gl.GL_NEAREST);
            level_desc = "In the Dark";
            level_para = "" +
                "Don't be afraid\n" +
                "of the dark.\n" +
                "\n" +
                "The lights will be on\n" +
                "soon.";
            level_goal_desc = "Get 5 lines.";
            lines_required = 5;

            rnd = new System.Random();
        }

        public override void draw()
        {
            float newlight_ratio=0.9f;

            // Frame times are queued, and entries older than 10000000 ticks (one second) are
            // dropped, so the queue length is the frames drawn in the last second.
            frame_queue.Enqueue(DateTime.Now.Ticks);

            while (DateTime.Now.Ticks - (long)frame_queue.Peek() > 10000000)
                frame_queue.Dequeue();

            fps = frame_queue.Count;

            draw_bg();

            draw_status();

            if (draw3d)
            {
                Gl.glRotatef(30.0f, 0.0f, 1.0f, 0.0f);
                Gl.glRotatef(-30.0f, 1.0f, 0.0f, 0.0f);
                Gl.glRotatef(-16.1f, 0.0f, 0.0f, 1.0f);
            }
            else
                Gl.glTranslatef(0.0f, -75.0f, 0.0f);

            //Ok lets decide if we have light or darkness
            if (lines > lightlines)
            {
                // Example: lines going from 2 to 3 sets darkness to 50 and makes the next flash
                // add 25, giving 75.
                lightlines = lines;
                darkness = 50.0f;
                lighttimer = 0;
            }

            if (DateTime.Now.Ticks > lighttimer)
            {
                // The next flash comes a random 0 to 5000*darkness + 1000000 ticks later. Example:
                // at darkness 50 the limit is 1250000 ticks, and at 500 it is 3500000.
                lighttimer = DateTime.Now.Ticks + rnd.Next((int) Math.Round(5000.0f*darkness) + 1000000);
                light = 1.0f;
                // Steps are +1 below 50, +25 below 500, +100 below 2500 and +1000 beyond. The
                // newlight_ratio set here is reset to 0.9 at the start of every draw.
                if (darkness < 50.0f)
                    darkness = darkness + 1.0f;
                else if (darkness < 500.0f)
                {
                    first = false;
                    darkness = darkness + 25.0f;
                    newlight_ratio = 0.99f;
                }
                else if (darkness < 2500.0f)
                {
                    darkness = darkness + 100.0f;
                    newlight_ratio = 0.90f;
                }
                else
                {
                    darkness = darkness + 1000.0f;
                    newlight_ratio = 0.6f;
                }
                
            }
            else
            {
                // The ambient colour uses light before this frame's decay, with red at twice green
                // and blue; light then shrinks by newlight_ratio, which is 0.9 in this branch.
                float[] ambient = { light * 2, light, light, 1.0f };
                light *= newlight_ratio;

                // Example: darkness 100 gives diffuse 0.5 and alpha 0.001.
                float value = 50/darkness;

                float[] diffuse = new float[4];
                diffuse[0] = value;
                diffuse[1] = value;
                diffuse[2] = value;
                diffuse[3] = Convert.ToSingle(0.1 / darkness);

                float multium=1.0f;
                // The position's w stays 1 until darkness passes 10000, then falls, e.g. 0.5 at
                // 20000.
                if (darkness > 10000.0f)
                    multium = 10000/darkness;

                float[] position = new float[4];
                position[0] = 50;
                position[1] = 300;
                position[3] = multium;

                Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_AMBIENT, ambient);
                Gl.glLightfv(Gl.GL_LIGHT2, Gl.GL_DIFFUSE, diffuse);
                Gl.glLightfv(Gl.GL_LIGHT2, Gl.GL_POSITION, position);

     
                // LIGHT0 is switched off and LIGHT1 and LIGHT2 are switched on. Lighting itself is
                // enabled only once first is false.
                Gl.glDisable(Gl.GL_LIGHT0);
                Gl.glEnable(Gl.GL_LIGHT1);
                Gl.glEnable(Gl.GL_LIGHT2);
                if (!first)
                    Gl.glEnable(Gl.GL_LIGHTING);
            }

            draw_board();

            Gl.glPushMatrix();

            Gl.glTranslatef(left, top, 0);
            grid.draw();
            // Lighting is turned off right after the grid, so later drawing this frame is unlit.
            Gl.glDisable(Gl.GL_LIGHTING);

            Gl.glPopMatrix();
        }

        protected override void draw_bg()
        {
            // detail is adjusted by frame rate; the GL calls after it are pushed and popped with
            // nothing drawn.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            Gl.glPushMatrix();
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glLoadIdentity();
            
            Gl.glPopAttrib();
            Gl.glPopMatrix();
        }

        public override void close()
        {
            // Lighting is disabled before the base close so this level's lights do not carry over.
            Gl.glDisable(Gl.GL_LIGHTING);
            base.close();
        }
    }
}
