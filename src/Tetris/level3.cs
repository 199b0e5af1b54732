/*
 * Third level: a fast-dropping board over a field of spinning star sprites drawn with additive
 * blending. Each Star keeps a color, a distance from the center and an angle. Every frame draw_bg
 * turns each visible star and moves it inward; once it passes the center it respawns at distance 5
 * with a new color. The number of stars drawn follows the frame rate.
 */
using System;
using Tao.OpenGl;
namespace main
{
    public class Star
    {
        public byte r, g, b;
        public float dist;
        public float angle;
        public Star()
        {
            r = g = b = 0;
            dist = angle = 0;
        }
    }
    public class level3_class : main.level_class
    {
        public static int maxnum = 25;
        public Star[] star;
        private texture star_texture;
        /// <summary>
        /// Number of stars drawn: 10 at the start, then between 9 and maxnum as fps changes; it is
        /// separate from the base class's private level number.
        /// </summary>
        public int num = 10;
        public float zoom = -15;
        public float tilt = 90;
        public float spin = 0;
        public Random rand = new Random();
        public uint loop = 0;
        public level3_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new grid_class(this);
            // At difficulty 1 this gives 1,500,000 / 0.75 = 2,000,000 ticks, 0.2 s per drop, the
            // shortest interval among these levels.
            grid.dropSpeed = (int)Math.Round(1500000f / (difficulty * 0.75));

            bg_texture = new texture("level3\\racecar.png", Gl.GL_NEAREST);

            level_desc = "Super Speedway";
            level_goal_desc = "Get 5 lines";
            level_para = "Vrooooooom!!!\n\nMove quickly, there\nisn't much time!";
            lines_required = 5;

            star_texture = new texture("level3\\star.png");

            //create our stars
            star = new Star[maxnum];
            for (loop = 0; loop < maxnum; loop++)
            {
                star[loop] = new Star();
                star[loop].angle = 0;
                // Stars start evenly spaced outward from the center: 0, 0.2, 0.4 … 4.8.
                star[loop].dist = ((float)loop / maxnum) * 5f;
                star[loop].r = (byte)rand.Next(256);
                star[loop].g = (byte)rand.Next(256);
                star[loop].b = (byte)rand.Next(256);
            }
        }
        protected override void draw_bg() //draw the background
        {
            if (fps > 60 && num < maxnum)
                num++;
            else if (fps < 30 && num >= 10)
                num--;
            Gl.glPushMatrix();
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glLoadIdentity();

            // With additive blending (source alpha, one), overlapping stars add up to brighter
            // color.
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE);
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, star_texture.gl_id);
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            for (loop = 0; loop < num; loop++)
            {
                // Each star starts from identity: tilt, turn by its angle, move out by dist, then
                // undo both turns so the quad faces the viewer.
                Gl.glLoadIdentity();
                /* Position The Star On The Screen */
                Gl.glTranslatef(0.0f, 0.0f, 0.1f);
                Gl.glRotatef(tilt, 1.0f, 0.0f, 0.0f);
                Gl.glRotatef(star[loop].angle, 0.0f, 1.0f, 0.0f);
                Gl.glTranslatef(star[loop].dist, 0.0f, 0.0f);
                /* Rotate Back The Other Way */
                Gl.glRotatef(-star[loop].angle, 0.0f, 1.0f, 0.0f);
                Gl.glRotatef(-tilt, 1.0f, 0.0f, 0.0f);

                // After 3 lines, an extra quad without spin is drawn at each position, in the
                // color of the star at the mirrored index num - loop - 1, which stays within 0 to
                // num - 1.
                if (lines > 3)
                {
                    Gl.glColor4ub(star[num - loop - 1].r, star[num - loop - 1].g, star[num - loop - 1].b, 255);
                    Gl.glBegin(Gl.GL_QUADS);
                    Gl.glTexCoord2f(0, 0);
                    Gl.glVertex3f(-1, -1, 0f);
                    Gl.glTexCoord2f(1, 0);
                    Gl.glVertex3f(1, -1, 0f);
                    Gl.glTexCoord2f(1, 1);
                    Gl.glVertex3f(1, 1, 0f);
                    Gl.glTexCoord2f(0, 1);
                    Gl.glVertex3f(-1, 1, 0f);
                    Gl.glEnd();
                }
                Gl.glRotatef(spin, 0, 0, 1);
                /* Assign A Color */
                Gl.glColor4ub(star[loop].r, star[loop].g, star[loop].b, 255);

                /* Draw The Star */
                Gl.glBegin(Gl.GL_QUADS);
                Gl.glTexCoord2f(0, 0);
                Gl.glVertex3f(-1, -1, 0f);
                Gl.glTexCoord2f(1, 0);
                Gl.glVertex3f(1, -1, 0f);
                Gl.glTexCoord2f(1, 1);
                Gl.glVertex3f(1, 1, 0f);
                Gl.glTexCoord2f(0, 1);
                Gl.glVertex3f(-1, 1, 0f);
                Gl.glEnd();
                // spin is shared by all stars and grows with each star drawn, so with 10 stars it
                // rises by 0.1 per frame.
                spin += 0.01f;


                // Star number loop turns by loop / num degrees per frame, so star 0 stays still
                // and higher indices circle faster.
                star[loop].angle += ((float)loop / num);
                star[loop].dist -= 0.01f;

                // A star that passes the center respawns: a dist of 0.005 drops to -0.005, becomes
                // 4.995, and gets a new random color.
                if (star[loop].dist < 0)
                {
                    star[loop].dist += 5;
                    star[loop].r = (byte)rand.Next(256);
                    star[loop].g = (byte)rand.Next(256);
                    star[loop].b = (byte)rand.Next(256);
                }

            }

            Gl.glPopAttrib();
            Gl.glPopMatrix();
        }

        public override void close()
        {
            base.close();
            star_texture.close();
        }
    }
}
