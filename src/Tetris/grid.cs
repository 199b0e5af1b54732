/*
 * Holds the playfield as a 10-by-20 array of squares, plus the falling piece and the preview
 * piece, and advances gameplay from inside draw. On a frame where dropSpeed ticks have passed,
 * draw moves the piece down one step. If the piece is blocked, draw places it, checkForLines and
 * destroyLine remove full rows, and figure_switch brings in the preview piece. The owning level is
 * shared state: cleared lines add to its score and lines, and a blocked new piece sets its done
 * flag.
 */
using System;
using Tao.OpenGl;
namespace main
{

    public class grid_class
    {

        //types

        public static int sizex = 10;
        /// <summary>
        /// Static, so all grids share one size; each grid's square array is allocated from these
        /// values when the grid is constructed.
        /// </summary>
        public static int sizey = 20;

        public texture square_texture;

        public square_class[,] square = new square_class[sizex, sizey];
        public long dropTimer = DateTime.Now.Ticks;
        /// <summary>
        /// Measured in DateTime ticks of 100 ns each, so 3,000,000 ticks is 0.3 s between drops
        /// unless a level replaces it.
        /// </summary>
        public int dropSpeed = 3000000;

        public figure piece;
        public figure next;

        protected Random rnd = new Random();
        public long special_event = 0;

        protected level_class parent_game;

        public grid_class(level_class parent)
        {
            parent_game = parent;
            square_texture = new texture("square.png");
            // clear must run after square_texture is assigned, because each new empty square takes
            // that texture's id.
            clear();
            piece = new figure((FigureType)rnd.Next(7), this);
            next = new figure((FigureType)rnd.Next(7), this);
        }

        public grid_class(level_class parent, int default_alpha)
        {
            parent_game = parent;
            square_texture = new texture("square.png");
            clear();
            piece = new figure((FigureType)rnd.Next(7), this, default_alpha);
            next = new figure((FigureType)rnd.Next(7), this, default_alpha);
        }

        public grid_class(level_class parent, string texture_file)
        {
            parent_game = parent;
            square_texture = new texture(texture_file);
            clear();
            piece = new figure((FigureType)rnd.Next(7), this);
            next = new figure((FigureType)rnd.Next(7), this);

        }

        public grid_class(level_class parent, long special)
        {
            parent_game = parent;
            square_texture = new texture("square.png");
            clear();
            piece = new figure((FigureType)rnd.Next(7), this);
            next = new figure((FigureType)rnd.Next(7), this);
            special_event = special;
        }



        //functions
        public void clear() //clear the grid
        {
            for (int x = 0; x < sizex; x++)
            {
                for (int y = 0; y < sizey; y++)
                    square[x, y] = new square_class(false, square_texture.gl_id);
            }
        }

        protected virtual void figure_switch() //switch figures
        {
            piece = next; //switch in next
            next = new figure((FigureType)rnd.Next(7), this); //create new block
            // If the piece that was just moved in fails CanMove, the level's done flag is set and
            // the game ends.
            if (!piece.CanMove())
            {
                Console.WriteLine("Game Over!");
                parent_game.done = true;
            }
        }

        protected virtual void special_events()
        {
        }

        //draw the grid
        public virtual void draw()
        {
            Gl.glPushAttrib(Gl.GL_CURRENT_BIT | Gl.GL_POINT_BIT | Gl.GL_POLYGON_STIPPLE_BIT | Gl.GL_PIXEL_MODE_BIT | Gl.GL_LIGHTING_BIT | Gl.GL_FOG_BIT | Gl.GL_DEPTH_BUFFER_BIT | Gl.GL_ACCUM_BUFFER_BIT | Gl.GL_STENCIL_BUFFER_BIT | Gl.GL_VIEWPORT_BIT); //backup state



            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glDisable(Gl.GL_BLEND);

            // The order matters: the piece is placed before lines are checked, so its cells count,
            // and the next piece comes in only after full rows are gone.
            if ((DateTime.Now.Ticks - dropTimer) > dropSpeed) //if it's been a certain period of time, 
            {
                dropTimer = DateTime.Now.Ticks; //reset drop timer
                if (!piece.Move(MoveDirection.Down))
                { //if the block could not move down, switch block
                    piece.place();
                    checkForLines();
                    figure_switch();
                }
            }

            special_events(); //do any special events we have going

            Gl.glBindTexture(Gl.GL_TEXTURE_2D, square_texture.gl_id);

            Gl.glEnable(Gl.GL_BLEND);
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            //draw the grid
            for (int y = 0; y < sizey; y++)
                for (int x = 0; x < sizex; x++)
                    if (square[x, y].full)
                    {
                        // Positions are refreshed every frame because destroyLine moves square
                        // objects between rows, which would leave a stored position stale.
                        square[x, y].x = x;
                        square[x, y].y = y;
                        square[x, y].draw();
                    }
            piece.Draw(); //draw the falling block
            Gl.glPopAttrib();
        }
        public int get_sizex() { return sizex; }
        public int get_sizey() { return sizey; }
        protected virtual void destroyLine(int line)
        {
            for (int col = line; col > 0; col--)
            {
                for (int x = 0; x < sizex; x++)
                    square[x, col] = square[x, col - 1];
            }
            for (int x = 0; x < sizex; x++)
                square[x, 0] = new square_class(false, square_texture.gl_id);

        }

        //check for full lines
        public void checkForLines()
        {

            int mul = 1;
            for (int j = 0; j < sizey; j++)
            {
                bool full_line = true;
                for (int i = 0; i < sizex; i++)
                {
                    // A row counts only if every cell is full and none is marked invinsible.
                    if (!square[i, j].full || square[i, j].invinsible)
                        full_line = false;
                }
                if (full_line)
                {
                    // After removal, row j holds the old row j-1, which was already found not
                    // full, so the scan continues with j+1. Each further line in the same check
                    // doubles the award: 100, 200, 400, 800, so four lines give 1500.
                    destroyLine(j);
                    parent_game.score += mul * 100;
                    parent_game.lines++;
                    mul *= 2;
                }
            }
        }
        public virtual void close()
        {
            square_texture.close();
        }
    }
}
