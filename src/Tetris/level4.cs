/*
 * Fourth level: the board starts with a checkerboard of bricks in its lower rows, and the
 * background only sets up and then restores GL state.
 */
using System;
using Tao.OpenGl;
namespace main
{
    public class level4_class : main.level_class
    {
        public static int max_detail = 100;
        public static int min_detail = 10;

        public texture static_block_texture;
        public int detail = 10;
        public level4_class(int num, int level_difficulty)
            : base(num, level_difficulty)
        {
            grid = new grid_class(this);
            // At difficulty 1 this gives 7,500,000 / 0.75 = 10,000,000 ticks, one second per drop.
            grid.dropSpeed = (int)Math.Round(7500000f / (level_difficulty * 0.75));
            bg_texture = new main.texture("level4\\worst_case.png", Gl.GL_LINEAR);
            level_desc = "Worst case scenario";
            level_para = "Can you handle the\nhardest pattern of\nblocks possible?";
            level_goal_desc = "Get 5 lines";
            lines_required = 5;

            static_block_texture = new texture("square_brick.png");

            color c = new color(0.75f, 0.5f, 0.5f, 1);
            // Rows 11 to 19 get full brick squares where x + y is even, five per row, so no row
            // starts complete and none can be cleared until its gaps are filled.
            for (int y = 11; y < grid.get_sizey(); y++)
            {
                for (int x = 0; x < grid.get_sizex(); x++)
                    if ((x + y) % 2 == 0)
                    {
                        grid.square[x, y].texture_id = static_block_texture.gl_id;
                        grid.square[x, y].full = true;
                        grid.square[x, y].color = c;
                    }
            }
        }

        protected override void draw_bg() //draw the background
        {
            // detail follows fps between 9 and max_detail, the same way the other levels adjust
            // their background detail.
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
            // Releases the brick texture first, then the base class's textures and the grid.
            static_block_texture.close();
            base.close();
        }
    }
}
