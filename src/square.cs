/*
 * One grid cell's block: fill flag, color, texture and integer cell coordinates, drawn as a
 * textured cube 20 units on a side. Both constructors start with invinsible and unmovable false;
 * the two-argument one uses white at 0.85 alpha.
 */
using Tao.OpenGl;
using Tao.FreeGlut;


namespace main
{
	public class square_class
	{
		public bool full;
		public color color;

		public int x;
		public int y;

		public int texture_id;

		public bool invinsible;
		public bool unmovable;

		public square_class(bool isFull, color newColor, int new_texture_id)
		{
			this.texture_id = new_texture_id;
			this.full = isFull;
			this.color = newColor;
			this.invinsible = false;
			this.unmovable = false;
		}

		public square_class(bool isFull, int new_texture_id)
		{
			this.texture_id = new_texture_id;
			this.full = isFull;
			this.color = new color(1.0f,1.0f,1.0f,0.85f);
			this.invinsible = false;
			this.unmovable = false;
		}

		public void draw()
		{
			this.draw(0,0);
		}
		
		/// <summary>
		/// Cell plus offset becomes units by multiplying by 20: x 1 with offsetx 4 spans 100 to
		/// 120. Color and bound texture are global GL state, so both are set again on every call.
		/// </summary>
		public void draw(int offsetx, int offsety)
		{
			this.color.set();
			Gl.glBindTexture(Gl.GL_TEXTURE_2D,texture_id);
			Gl.glEnable(Gl.GL_TEXTURE_2D);
			Gl.glBegin(Gl.GL_QUADS);

			// Six faces follow, each with its outward normal: front at z 20, then the low-y,
			// high-x, low-x and high-y sides spanning z 0 to 20, and the back at z 0.
			Gl.glNormal3f (  0.0f,  0.0f, 1.0f );
			Gl.glTexCoord2i(0,0);
			// Texture coordinates 0 to 1 map the whole image once onto each face.
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,20);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,20);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,20);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,20);

			Gl.glNormal3f (   0.0f, -1.0f,  0.0f );
			Gl.glTexCoord2i(0,0);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,20);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,20);

			Gl.glNormal3f (  1.0f,  0.0f,  0.0f );
			Gl.glTexCoord2i(0,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,20);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,20);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,0);

			Gl.glNormal3f ( -1.0f,  0.0f,  0.0f );
			Gl.glTexCoord2i(0,0);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,20);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,20);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,0);

			Gl.glNormal3f (  0.0f,  1.0f,  0.0f );
			Gl.glTexCoord2i(0,0);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,0);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,0);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,20);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,20);

			Gl.glNormal3f (  0.0f,  0.0f, -1.0f );
			Gl.glTexCoord2i(0,0);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,0);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20,0);
			Gl.glTexCoord2i(1,1);
			Gl.glVertex3i(x*20+offsetx*20+20,y*20+offsety*20+20,0);
			Gl.glTexCoord2i(0,1);
			Gl.glVertex3i(x*20+offsetx*20,y*20+offsety*20+20,0);

			Gl.glEnd();
		}		
	}
}
