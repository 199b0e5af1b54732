/*
 * Base class for every level: it keeps score, line count and goal, owns the grid, and renders each
 * frame in this order: background, status panel, board frame, then the grid. Subclasses create
 * grid, set bg_texture, the texts and lines_required in their constructors, and override draw_bg
 * for animated backgrounds. draw also measures the frame rate, which subclasses read to scale
 * their background detail. The grid writes score, lines and done directly into this object.
 */
using System;
using Tao.OpenGl;
namespace main
{

    public class level_class
    {
        public int difficulty;
        private int num;
        protected texture bg_texture;
        public grid_class grid;
        /// <summary>
        /// Board rectangle, 200 wide and 400 tall for the 10-by-20 grid; the grid is drawn
        /// translated to left, top.
        /// </summary>
        public int left = 25;
        public int right = 225;
        public int top = 100;
        public int bottom = 500;
        public figure peice;
        protected font_class font = new font_class();
        public bool done = false;

        public int score = 0;
        public int lines = 0;
        public int lines_required = 1;

        public string level_desc = "";
        public string level_goal_desc = "";
        public string level_para = "";

        protected float fps = 1;
        /// <summary>
        /// Holds one tick timestamp per frame drawn within the last second, so its count is the fps
        /// value.
        /// </summary>
        protected System.Collections.Queue frame_queue = new System.Collections.Queue();
        public bool draw3d = true;
        public level_class(int num, int level_difficulty)
        {

            this.num = num;
            difficulty = level_difficulty;
        }

        /// <summary>
        /// The level is won once lines reaches lines_required; score plays no part.
        /// </summary>
        public virtual bool level_win()
        {
            if (lines >= lines_required)
                return true;
            else
                return false;
        }

        virtual protected void draw_bg()
        {
        }

        virtual protected void draw_status()
        {
            // With the default right of 225 and bottom of 500, the preview box spans x 235 to 285
            // and y 350 to 400.
            int x = right + 10;
            int xr = right + 60;
            int y = bottom - 100;
            int yr = bottom - 150;

            Gl.glBindTexture(Gl.GL_TEXTURE_2D, grid.square_texture.gl_id);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glColor4f(1, 1, 1, 1);
            //grid
            Gl.glPushMatrix();
            // Four segments outline the preview box, one unit outside it on each side.
            Gl.glBegin(Gl.GL_LINES);
            Gl.glVertex2i(x - 1, yr - 1);
            Gl.glVertex2i(x - 1, y + 1);
            Gl.glVertex2i(x - 1, y + 1);
            Gl.glVertex2i(xr + 1, y + 1);
            Gl.glVertex2i(xr + 1, y + 1);
            Gl.glVertex2i(xr + 1, yr - 1);
            Gl.glVertex2i(xr + 1, yr - 1);
            Gl.glVertex2i(x - 1, yr - 1);
            Gl.glEnd();


            if (grid.next.type == main.FigureType.O)
            {
                Gl.glTranslatef(x - 50, yr + 10, 0);
                Gl.glScalef(0.75f, 0.75f, 1);
            }
            else if (grid.next.type == main.FigureType.I)
            {
                Gl.glTranslatef(x - 25, yr + 18, 0);
                Gl.glScalef(0.5f, 0.5f, 1);

            }
            else
            {
                Gl.glTranslatef(x - 42, yr + 10, 0);
                Gl.glScalef(0.75f, 0.75f, 1);

            }
            Gl.glEnable(Gl.GL_BLEND);
            grid.next.Draw();

            Gl.glPopMatrix();

            // With texturing off, these quads are flat translucent bands: two 400-wide strips at y
            // 0–25 and 425–450 at alpha 0.25, then a fainter panel from x 230 to 500. The color
            // changes between vertices inside one glBegin, which GL allows.
            Gl.glDisable(Gl.GL_TEXTURE_2D);
            Gl.glColor4f(1, 1, 1, 0.25f);
            Gl.glBegin(Gl.GL_QUADS);
            Gl.glVertex3f(0, 0, 1);
            Gl.glVertex3f(0, 25, 1);
            Gl.glVertex3f(400, 25, 1);
            Gl.glVertex3f(400, 0, 1);
            Gl.glVertex3f(0, 425, 1);
            Gl.glVertex3f(0, 450, 1);
            Gl.glVertex3f(400, 450, 1);
            Gl.glVertex3f(400, 425, 1);

            Gl.glColor4f(1, 1, 1, 0.1f);
            Gl.glVertex3f(230, 25, 1);
            Gl.glVertex3f(230, 425, 1);
            Gl.glVertex3f(500, 425, 1);
            Gl.glVertex3f(500, 25, 1);

            Gl.glEnd();
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glDisable(Gl.GL_BLEND);
            font.print(x - 10, yr - 25, "Next:", 0);
            font.print(10, 1, 4, 1, "Level " + num + ": " + level_desc, 0);
            font.print(230, 0.7f, 30, 0.7f, level_para, 0);
            font.print(230, 0.8f, 200, 0.8f, "Objective:", 0);
            font.print(230, 0.75f, 225, 0.75f, level_goal_desc, 0);
            font.print(10, 430, "Score: " + score, 1);
            font.print(160, 430, "Lines: " + lines, 1);
            font.print(300, 430, "fps: " + fps, 1);

        }

        protected void draw_board()
        {
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POINT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT);
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glDisable(Gl.GL_DEPTH_TEST);
            Gl.glDisable(Gl.GL_BLEND);

            //render background
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, bg_texture.gl_id);
            Gl.glColor3f(1, 1, 1);
            Gl.glBegin(Gl.GL_QUADS);
            Gl.glTexCoord2i(0, 0);
            Gl.glVertex2i(left, top);
            Gl.glTexCoord2i(1, 0);
            Gl.glVertex2i(right, top);
            Gl.glTexCoord2i(1, 1);
            Gl.glVertex2i(right, bottom);
            Gl.glTexCoord2i(0, 1);
            Gl.glVertex2i(left, bottom);
            Gl.glEnd();


            Gl.glDisable(Gl.GL_TEXTURE_2D);

            //render the grid's sides
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glDisable(Gl.GL_DEPTH_TEST);
            Gl.glColor4f(1, 1, 1, 0.5f);
            // Four translucent walls rise from depth 0 to 20 along the board edges, one unit
            // outside the rectangle.
            Gl.glBegin(Gl.GL_QUADS);

            Gl.glVertex3i(left - 1, top - 1, 0);
            Gl.glVertex3i(left - 1, top - 1, 20);
            Gl.glVertex3i(left - 1, bottom + 1, 20);
            Gl.glVertex3i(left - 1, bottom + 1, 0);

            Gl.glVertex3i(left - 1, bottom + 1, 0);
            Gl.glVertex3i(left - 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, bottom + 1, 0);

            Gl.glVertex3i(right + 1, bottom + 1, 0);
            Gl.glVertex3i(right + 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, top - 1, 20);
            Gl.glVertex3i(right + 1, top - 1, 0);

            Gl.glVertex3i(right + 1, top - 1, 0);
            Gl.glVertex3i(right + 1, top - 1, 20);
            Gl.glVertex3i(left - 1, top - 1, 20);
            Gl.glVertex3i(left - 1, top - 1, 0);
            Gl.glEnd();

            Gl.glColor4f(0, 0, 0, 1);
            Gl.glDisable(Gl.GL_BLEND);
            // Black outline of the walls: four depth segments at the corners, then the rectangle
            // at depth 20.
            Gl.glBegin(Gl.GL_LINES);
            Gl.glVertex3i(left - 1, top - 1, 0);
            Gl.glVertex3i(left - 1, top - 1, 20);
            Gl.glVertex3i(left - 1, bottom + 1, 0);
            Gl.glVertex3i(left - 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, top - 1, 0);
            Gl.glVertex3i(right + 1, top - 1, 20);
            Gl.glVertex3i(right + 1, bottom + 1, 0);
            Gl.glVertex3i(right + 1, bottom + 1, 20);

            Gl.glVertex3i(left - 1, top - 1, 20);
            Gl.glVertex3i(left - 1, bottom + 1, 20);
            Gl.glVertex3i(left - 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, bottom + 1, 20);
            Gl.glVertex3i(right + 1, top - 1, 20);
            Gl.glVertex3i(right + 1, top - 1, 20);
            Gl.glVertex3i(left - 1, top - 1, 20);

            Gl.glEnd();
            Gl.glPopAttrib();
        }

        public virtual void draw()
        {
            // Keeps only timestamps newer than 10,000,000 ticks (one second). Peek always has a
            // value because one was just added; 45 frames within the last second give fps 45.
            frame_queue.Enqueue(DateTime.Now.Ticks);
            while (((DateTime.Now.Ticks - (long)frame_queue.Peek())) > 10000000)
                frame_queue.Dequeue();
            fps = frame_queue.Count;
       
            draw_bg();

            draw_status();

            // The tilt rotations, or the 75-unit shift, go onto the current matrix before the
            // board and grid so both share the same view; this method does not undo them.
            if (draw3d)
            {

                Gl.glRotatef(30, 0, 1, 0);
                Gl.glRotatef(-30, 1, 0, 0);
                Gl.glRotatef(-16.1f, 0, 0, 1);
            }
            else
                Gl.glTranslatef(0, -75, 0);
            draw_board();
            // Pushed so the offset to the board corner applies only to the grid.
            Gl.glPushMatrix();
            Gl.glTranslatef(left, top, 0);
            grid.draw();
            Gl.glPopMatrix();
        }
        public virtual void close()
        {
            // bg_texture and font are checked for null but grid is not, so a subclass must have
            // created a grid before close is called.
            if (bg_texture != null) 
                bg_texture.close();
            if (font != null) 
                font.close();
            grid.close();
        }

    }
}
