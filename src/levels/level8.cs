/*
 * A level whose board spins steadily about a vertical axis while figure8 pieces fall. Each frame
 * sets the piece's front flag from the cosine of the spin angle, so left and right controls mirror
 * while the board faces away. Board and grid are drawn inside pushed matrices, and score, lines
 * and fps are printed after the pops, so the text is not spun.
 */
using System;
using Tao.OpenGl;

namespace main
{
    public class level8_class : level_class
    {

        public int detail = 10;
        public static int max_detail = 100;
        public static int min_detail = 10;

        /// <summary>
        /// The tick count the spin angle is measured from.
        /// </summary>
        public long yrotticks;

        public level8_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            // grid8 deals only figure8 pieces, which the cast in draw needs.
            grid = new grid8(this);

            grid.dropSpeed = (int)Math.Round(5.0e6 / (level_difficulty * 0.75));

            bg_texture = new texture("level8\\fractal.png", Gl.GL_NEAREST);
            
            level_desc = "dlroW sdrawkcaB";
            level_para = "?ereh no gniog si tahW";
            level_goal_desc = "Get 5 lines";
            lines_required = 5;

            // Starts the spin at angle 0.
            yrotticks = DateTime.Now.Ticks;
        }

        public override void draw()
        {
            frame_queue.Enqueue(DateTime.Now.Ticks);

            while (DateTime.Now.Ticks - (long) frame_queue.Peek() > 10000000)
                frame_queue.Dequeue();

            // fps is the number of frames drawn in the last second.
            fps = frame_queue.Count;

            draw_bg();

            // The angle in degrees is elapsed ticks / 100000, i.e. 100 degrees per second.
            // Example: after 1 s the angle is 100, its cosine is negative and front becomes false;
            // controls mirror for angles between 90 and 270 in each turn.
            float yrot = ((float)(DateTime.Now.Ticks - yrotticks) / 100000.0f);
            ((figure8)grid.piece).setFront(Math.Cos(yrot * Math.PI / 180.0) >= 0);
            // This outer push is matched by the second pop below, which undoes the view tilt and
            // spin before the text is printed.
            Gl.glPushMatrix();

            draw_status();

            if (draw3d)
            {
                Gl.glRotatef(30.0f, 0.0f, 1.0f, 0.0f);
                Gl.glRotatef(-30.0f, 1.0f, 0.0f, 0.0f);
                Gl.glRotatef(-16.1f, 0.0f, 0.0f, 1.0f);
            }
            else

                Gl.glTranslatef(0.0f, -75.0f, 0.0f);

            // Moving to x = 125, rotating and moving back makes the spin turn about the vertical
            // line x = 125 instead of the origin.
            Gl.glTranslatef(125.0f, 0.0f, 0.0f);
            Gl.glRotatef(yrot, 0.0f, 1.0f, 0.0f);
            Gl.glTranslatef(-125.0f, 0.0f, 0.0f);

            draw_board();

            Gl.glPushMatrix();

            Gl.glTranslatef(left, top, 0);
            grid.draw();


            // The two pops match the pushes for the grid offset and for the whole 3D view.
            Gl.glPopMatrix();
            Gl.glPopMatrix();


            //2d drawings
            
            font.print(10, 430, "Score: " + score, 1);
            // Printed after the pops, so the text stays fixed on screen.
            font.print(160, 430, "Lines: " + lines, 1);
            font.print(300, 430, "fps: " + fps, 1);
        }

        protected override void draw_bg()
        {
            // detail is raised above 60 fps and lowered below 30 fps.
            if (fps > 60 && detail < max_detail)
                detail++;
            else if (fps < 30 && detail >= min_detail)
                detail--;

            // Balanced push and pop with nothing drawn between.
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
