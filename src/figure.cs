/*
 * Models a falling four-square piece: four squares stored as offsets around a pivot, plus the
 * pivot's grid cell. Moves and rotations are tested against the parent grid's bounds and full
 * cells. Move changes state only after CanMove allows it, and Rotate undoes itself when the turned
 * piece does not fit. place copies the squares into the grid's cells with a darker color.
 */
using Tao.OpenGl;
using Tao.FreeGlut;

namespace main {
public class figure 
{
	public FigureType type;
	public color color;
	/// <summary>
	/// Each square's cell is its offset plus gridx and gridy, so a new piece has its pivot at
	/// column 4, row 0.
	/// </summary>
	public int gridx;
	public int gridy;

	protected grid_class parent_grid;
	protected square_class[] points = new square_class[4];
	/// <summary>
	/// max_rotate is the number of orientations kept for the type (1, 2 or 4); rotate_pos counts
	/// the current one modulo it.
	/// </summary>
	protected int max_rotate = 0;
	protected int rotate_pos = 0;

	public int default_alpha = 255;

	
	public figure(FigureType newtype, grid_class parent)
	{
		parent_grid = parent;
		type = newtype;
		gridx = 4;
		gridy = 0;
		points[0] = new square_class(true, parent_grid.square_texture.gl_id);
		points[1] = new square_class(true, parent_grid.square_texture.gl_id);
		points[2] = new square_class(true, parent_grid.square_texture.gl_id);
		points[3] = new square_class(true, parent_grid.square_texture.gl_id);
		this.Initialize_Blocks();
	}

	public figure(FigureType newtype, grid_class parent, int alpha)
		: this(newtype, parent)
	{
		default_alpha = alpha;
	}
	
	protected void Initialize_Blocks() 
	{		
		// Square 0 is the pivot at offset (0,0) for every type, so rotations turn the others
		// around it; all four squares share the piece's one color object.
		switch (this.type)
		{
			case FigureType.I:
				this.color = new color(237, 27, 35, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = -1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = 1;
				this.points[2].y = 0;
				this.points[2].color = this.color;
				this.points[3].x = 2;
				this.points[3].y = 0;
				this.points[3].color = this.color;
				this.max_rotate = 2;
				break;
			case FigureType.J:
				this.color = new color(247, 148, 28, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = -1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = 1;
				this.points[2].y = 0;
				this.points[2].color = this.color;
				this.points[3].x = 1;
				this.points[3].y = 1;
				this.points[3].color = this.color;
				this.max_rotate = 4;
				break;
			case FigureType.L:
				this.color = new color(0, 166, 80, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = -1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = -1;
				this.points[2].y = 1;
				this.points[2].color = this.color;
				this.points[3].x = 1;
				this.points[3].y = 0;
				this.points[3].color = this.color;
				this.max_rotate = 4;
				break;
			case FigureType.O:
				this.color = new color(141, 198, 63, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = 1;
				this.points[1].y = 1;
				this.points[1].color = this.color;
				this.points[2].x = 0;
				this.points[2].y = 1;
				this.points[2].color = this.color;
				this.points[3].x = 1;
				this.points[3].y = 0;
				this.points[3].color = this.color;
				this.max_rotate = 1;
				break;
			case FigureType.S:
				this.color = new color(0, 174, 239, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = 1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = -1;
				this.points[2].y = 1;
				this.points[2].color = this.color;
				this.points[3].x = 0;
				this.points[3].y = 1;
				this.points[3].color = this.color;
				this.max_rotate = 2;
				break;
			case FigureType.T:
				this.color = new color(102, 44, 145, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = -1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = 1;
				this.points[2].y = 0;
				this.points[2].color = this.color;
				this.points[3].x = 0;
				this.points[3].y = 1;
				this.points[3].color = this.color;
				this.max_rotate = 4;
				break;
			case FigureType.Z:
				this.color = new color(236, 0, 140, default_alpha);
				this.points[0].x = 0;
				this.points[0].y = 0;
				this.points[0].color = this.color;
				this.points[1].x = -1;
				this.points[1].y = 0;
				this.points[1].color = this.color;
				this.points[2].x = 0;
				this.points[2].y = 1;
				this.points[2].color = this.color;
				this.points[3].x = 1;
				this.points[3].y = 1;
				this.points[3].color = this.color;
				this.max_rotate = 2;
				break;
		}
	}

	/// <summary>
	/// Checks that every square, shifted one cell in the given direction, stays inside the grid and
	/// lands on a cell whose full flag is false; y grows downward, so Down adds 1 to y. Example:
	/// offset (2,0) with gridx 7 moving Right checks column 10, which fails on a 10-column grid.
	/// </summary>
	public bool CanMove(MoveDirection move)
	{
		int dx;
		int dy;
		bool stop = false;
		switch (move)
		{
			case MoveDirection.Down:
				dx = 0;
				dy = 1;
				break;
			case MoveDirection.Left:
				dx = -1;
				dy = 0;
				break;
			case MoveDirection.Right:
				dx = 1;
				dy = 0;
				break;
			default:
				dx = 1;
				dy = 1;
				break;
		}
		foreach (square_class s in this.points)
		{
			int x = s.x + dx + this.gridx;
			int y = s.y+dy + this.gridy;

			if (x < 0 || y < 0 || x >= this.parent_grid.get_sizex() || y >= this.parent_grid.get_sizey())
				stop = true;
			else if(this.parent_grid.square[x, y].full)
				stop = true;
		}

		return !stop;
	}

	/// <summary>
	/// Same test at the current position with no shift, used after a rotation has already changed
	/// the offsets.
	/// </summary>
	public bool CanMove()
	{
		bool stop = false;

		foreach(square_class s in this.points)
		{
			int x = s.x + this.gridx;
			int y = s.y + this.gridy;

			if(x < 0 || y < 0 || x >= this.parent_grid.get_sizex() || y >= this.parent_grid.get_sizey())
				stop = true;
			else if(this.parent_grid.square[x,y].full)
				stop = true;
		}

		return !stop;
	}

	/// <summary>
	/// Stores each square object itself in the grid cell at its position, then gives that cell a
	/// new color at 90% of the red, green and blue, with alpha kept; making a new object keeps the
	/// shared piece color from being darkened once per square. Callers check fit first, as cells
	/// outside the grid are not guarded here.
	/// </summary>
	public void place() 
	{
		foreach (square_class s in this.points)
		{
			int x = s.x + this.gridx;
			int y = s.y + this.gridy;
			this.parent_grid.square[x, y] = s;
			this.parent_grid.square[x, y].color = new color((float) (this.parent_grid.square[x, y].color.red*.9), (float) (this.parent_grid.square[x, y].color.green*.9), (float) (this.parent_grid.square[x, y].color.blue*.9), this.parent_grid.square[x, y].color.alpha);
		}
	}

	public virtual bool Move(MoveDirection move)
	{
		switch (move)
		{
			case MoveDirection.Down:
				if (this.CanMove(MoveDirection.Down)) {
					this.gridy++;
					return true;
				}
				return false;
			case MoveDirection.Left:
				if (this.CanMove(MoveDirection.Left)) {
					this.gridx--;
					return true;
				}
				return false;
			case MoveDirection.Right:
				if (this.CanMove(MoveDirection.Right)) {
					this.gridx++;
					return true;
				}
				return false;
		}
		
		return false;
	}

	/// <summary>
	/// Turns on source-alpha blending and texturing so translucent colors show, then draws each
	/// square offset by the pivot cell.
	/// </summary>
	public void Draw()
	{
		Gl.glEnable ( Gl.GL_BLEND );
		Gl.glEnable ( Gl.GL_TEXTURE_2D );
		Gl.glBlendFunc( Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA );

		foreach( square_class s in this.points )
		{
			s.draw(this.gridx, this.gridy);
		}
	}

	/// <summary>
	/// One quarter turn maps each offset (x, y) to (-y, x), so (1,0) becomes (0,1); the other
	/// direction applies it three times. rotate_pos moves by +1 or +3 modulo max_rotate, e.g. from
	/// 0 to 3 when max is 4.
	/// </summary>
	private void rt(bool clockwise)
	{
		if(clockwise)
		{
			rotate_pos = (rotate_pos + 1) % max_rotate;
			foreach(square_class s in this.points)
			{
				int temp = s.x;
				s.x = s.y * -1;
				s.y = temp;
			}
		}
		else
		{
			rotate_pos = (rotate_pos + 3) % max_rotate;
			foreach(square_class s in this.points)
			{
				int temp = s.x;
				s.x = s.y * -1;
				s.y = temp;
				temp = s.x;
				s.x = s.y * -1;
				s.y = temp;
				temp = s.x;
				s.x = s.y * -1;
				s.y = temp;
			}
		}
	}

	/// <summary>
	/// With two orientations the direction alternates on rotate_pos, so turns toggle between the
	/// two layouts: at rotate_pos 1 a clockwise turn applies the reverse quarter turn and returns
	/// to 0.
	/// </summary>
	public virtual void Rotate(RotateDirection direction)
	{
		if(this.max_rotate > 1) 
		{
			if(direction == RotateDirection.ClockWise)
			{
				if(this.rotate_pos == 1 && this.max_rotate == 2)
					this.rt(false);
				else
					this.rt(true);
			}
			else
			{
				if(this.rotate_pos == 0 && this.max_rotate == 2)
					this.rt(true);
				else
					this.rt(false);
			}

		}
		// If the turned piece overlaps a full cell or leaves the grid, the opposite quarter turn
		// is applied, chosen from the updated rotate_pos so it reverses the step above.
		if(!this.CanMove())
		{
			if(direction == RotateDirection.ClockWise) 
			{
				if(this.rotate_pos == 0 && this.max_rotate == 2)
					this.rt(true);
				else
					this.rt(false);
			}
			else
			{
				if (this.rotate_pos == 1 && this.max_rotate == 2)
					this.rt(false);
				else
					this.rt(true);
			}
		}
	}
}
}
