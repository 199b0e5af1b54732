/*
 * First level: a classic-styled board drawn over a lit, textured, rotating wave mesh. The
 * constructor builds a 100-by-100 grid of points whose heights follow a sine along the row index.
 * draw_bg draws part of that grid as quads, then shifts the heights by one row so the wave appears
 * to travel. The base class's fps sets how many quads are drawn.
 */
using System;
using Tao.OpenGl;
namespace main
{
    public class level1_class : main.level_class
    {

        public static int difficulty = 1;
        float[][][] points;
        texture flag_texture;
        public int wiggle_count = 0;
        public float xrot = 0.0f, yrot = 0.0f, zrot = 0.0f;
        private int flag_quads = 100;
        public float[] LightAmbient		= { 1.0f, 1.0f, 1.0f, 1.0f };
        public float[] LightDiffuse		= { 1.0f, 1.0f, 1.0f, 1.0f };
        public float[] LightPosition	= { 0f, 0.0f, -2f, 1.0f };

        public level1_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new main.grid_class(this);
            // At difficulty 1 this is 5,000,000 / 0.75 ≈ 6,666,667 ticks, about 0.67 s per drop,
            // and higher difficulty shortens it.
            grid.dropSpeed =(int) Math.Round( 5000000f / (level_difficulty * 0.75));

            bg_texture = new main.texture("level1\\gameboy.png", Gl.GL_NEAREST);

            level_desc = "Classic Tetris";
            level_goal_desc = "Get 5 lines";
            level_para = "A trip down memory lane.\nThe magic and mystery\nof the early tetris.";
            lines_required = 5;
            // The grid's default square texture is released and replaced; squares created from
            // here on take the classic texture's id.
            grid.square_texture.close();
            grid.square_texture = new texture("square_classic.png");

            points = new float[100][][];
            for (int row = 0; row < points.Length; row++)
            {
                points[row] = new float[100][];
                for (int col = 0; col < points[row].Length; col++)
                {
                    points[row][col] = new float[3];
                    // x and y start at -4.5 and step by 0.2; the height is the sine of 8 degrees
                    // per row, so one wave period spans 45 rows.
                    points[row][col][0] = row / 5f - 4.5f;
                    points[row][col][1] = col / 5f - 4.5f;
                    points[row][col][2] = (float)Math.Sin(row / 5f * 40f / 360f * Math.PI * 2);
                }
            }
            flag_texture = new texture("level1\\water.png");

        }
        protected override void draw_bg() //draw the background
        {
            // Above 50 fps the quad count rises by one per frame up to 100; below 30 fps it falls,
            // stopping at 9.
            if (fps > 50 && flag_quads < 100)
                flag_quads++;
            else if (fps < 30 && flag_quads >= 10)
                flag_quads--;
            Gl.glPushMatrix();
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POINT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glDisable(Gl.GL_BLEND);

            Gl.glEnable(Gl.GL_LIGHTING);
            Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_AMBIENT, this.LightAmbient);
            Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_DIFFUSE, this.LightDiffuse);
            Gl.glLightfv(Gl.GL_LIGHT1, Gl.GL_POSITION, this.LightPosition);
            Gl.glEnable(Gl.GL_LIGHT1);

            Gl.glLoadIdentity();
            // Scaling by 25 / flag_quads keeps the patch about 5 units wide, since it spans about
            // flag_quads / 5 units: 100 quads give 0.25 × 20, and 50 quads give 0.5 × 10.
            Gl.glScalef(25f / flag_quads, 25f / flag_quads, 1f / flag_quads);
            Gl.glTranslatef(0.0f, 0.0f, 25);
            Gl.glRotatef(xrot, 1.0f, 0.0f, 0.0f);
            Gl.glRotatef(yrot, 0.0f, 1.0f, 0.0f);
            Gl.glRotatef(zrot, 0.0f, 0.0f, 1.0f);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, flag_texture.gl_id);
            Gl.glBegin(Gl.GL_QUADS);
            float float_y, float_x, float_ys, float_xs;
            // Only the first flag_quads rows and columns of points are used, which gives
            // flag_quads - 1 quads per side.
            for (int y = 0; y < flag_quads - 1; y++)
            {
                for (int x = 0; x < flag_quads - 1; x++)
                {
                    float_y = (float)y / (float)flag_quads - 1f;
                    float_x = (float)x / (float)flag_quads - 1f;
                    float_ys = (float)(y + 1) / (float)flag_quads - 1f;
                    float_xs = (float)(x + 1) / (float)flag_quads - 1f;
                    Gl.glMaterialf(Gl.GL_FRONT_AND_BACK, Gl.GL_DIFFUSE, 0.9f);
                    Gl.glTexCoord2f(float_y, float_x);
                    Gl.glVertex3f(points[y][x][0], points[y][x][1], points[y][x][2]);
                    Gl.glTexCoord2f(float_y, float_xs);
                    Gl.glVertex3f(points[y][x + 1][0], points[y][x + 1][1], points[y][x + 1][2]);
                    Gl.glTexCoord2f(float_ys, float_xs);
                    Gl.glVertex3f(points[y + 1][x + 1][0], points[y + 1][x + 1][1], points[y + 1][x + 1][2]);
                    Gl.glTexCoord2f(float_ys, float_x);
                    Gl.glVertex3f(points[y + 1][x][0], points[y + 1][x][1], points[y + 1][x][2]);

                }
            }
            Gl.glEnd();

            float tmp_z = 0.0f;
            // wiggle_count reaches 2 every other frame. Each time, every z value moves one row
            // toward row 0 and row 0's value wraps to the last row, across the whole array
            // whatever flag_quads is.
            if (wiggle_count == 2)
            {

                for (int y = 0; y < points[0].Length; y++)
                {
                    tmp_z = points[0][y][2];

                    for (int x = 0; x < points.Length - 1; x++)
                    {
                        points[x][y][2] = points[x + 1][y][2];
                    }
                    points[points.Length - 1][y][2] = tmp_z;
                }
                wiggle_count = 0;
            }
            wiggle_count++;
            // The rotation builds up every frame, so the mesh turns continuously.
            xrot += 0.3f; yrot += 0.2f; zrot += 0.4f;
            Gl.glPopAttrib();
            Gl.glPopMatrix();
        }

        public override void close()
        {
            base.close();

            flag_texture.close();
        }
    }
}
