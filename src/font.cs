/*
 * Draws text from a 16 by 16 glyph image by compiling one OpenGL display list per cell and calling
 * the lists for the bytes of each ASCII line; close frees the texture and all 256 lists.
 */
using System;
using Tao.OpenGl;
using Tao.FreeGlut;

namespace main
{
	public class font_class
	{
		private texture font_texture;
		private int font_list;
		public color color;

		public font_class()
		{
			font_texture = new texture("font.png",Gl.GL_LINEAR);

			font_list = Gl.glGenLists(256);
		
			Gl.glBindTexture(Gl.GL_TEXTURE_2D,this.font_texture.gl_id);
			for(int i = 0; i < 256; i++)
			{
				// Each cell is 1/16 = 0.0625 of the image; cell 17 starts at s 0.0625 in row 1,
				// and t values above 1 wrap under the default repeat mode.
				float xoffset = (float)(i % 16) / 16.0f;
				float yoffset = (i / 16) / 16.0f;

				Gl.glNewList(font_list + i,Gl.GL_COMPILE);
				Gl.glBegin(Gl.GL_QUADS);
				Gl.glTexCoord2f(xoffset,1 + yoffset - 0.0625f);
				Gl.glVertex2i(0,0);
				Gl.glTexCoord2f(xoffset+0.0625f,1 + yoffset - 0.0625f);
				Gl.glVertex2i(16,0);
				Gl.glTexCoord2f(xoffset+0.0625f,1 + yoffset);
				Gl.glVertex2i(16,16);
				Gl.glTexCoord2f(xoffset,1 + yoffset);
				Gl.glVertex2i(0,16);
				Gl.glEnd();
				// Each list ends by moving 10 units right, so consecutive glyphs sit 10 units
				// apart on 16-unit quads.
				Gl.glTranslated(10,0,0);
				Gl.glEndList();
			}

			this.color = new color(1.0f,1.0f,1.0f);
		}

		public void close()
		{
			if(font_texture != null)
				this.font_texture.close();
			Gl.glDeleteLists(this.font_list,256);
		}

		public void print(int x, int y, string str, int charSet)
		{
			Gl.glPushMatrix();
			Gl.glPushAttrib(Gl.GL_ENABLE_BIT);
			if(charSet > 1)
				charSet = 1;
			this.color.set();
			Gl.glBindTexture(Gl.GL_TEXTURE_2D,this.font_texture.gl_id);
			Gl.glEnable(Gl.GL_TEXTURE_2D);
			Gl.glDisable(Gl.GL_DEPTH_TEST);
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_DST_ALPHA);
			Gl.glTranslated(x,y,0);

			// Byte b then runs list b - 16 + 128*charSet, so with charSet 0 a space (32) draws
			// cell 16; charSet is capped at 1.
			Gl.glListBase(this.font_list-16+(128*charSet));
			
			// Each line is drawn inside its own matrix push so the glyph advances are discarded,
			// then the origin moves 20 units along y.
			foreach(string str2 in str.Split('\n'))
			{
				Gl.glPushMatrix();
				Gl.glCallLists(str2.Length,Gl.GL_UNSIGNED_BYTE,System.Text.Encoding.ASCII.GetBytes(str2));
				Gl.glPopMatrix();
				Gl.glTranslated(0,20,0);
			}
			Gl.glPopAttrib();
			Gl.glPopMatrix();
		}

		public void print(int x, float x_scale, int y, float y_scale, string str, int charSet)
		{
			Gl.glPushMatrix();
			Gl.glPushAttrib(Gl.GL_ENABLE_BIT);
			Gl.glEnable(Gl.GL_TEXTURE_2D);
			Gl.glDisable(Gl.GL_DEPTH_TEST);
			Gl.glEnable(Gl.GL_BLEND);

			if(charSet > 1)
				charSet = 1;
			this.color.set();
			Gl.glBindTexture(Gl.GL_TEXTURE_2D,this.font_texture.gl_id);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_DST_ALPHA);
			Gl.glTranslated(x,y,0);
			// Scaling comes after the translate, so x and y stay unscaled while glyph size,
			// spacing and the line step scale.
			Gl.glScalef(x_scale,y_scale,1);

			Gl.glListBase(this.font_list-16+(128*charSet));
			
			foreach(string str2 in str.Split('\n'))
			{
				Gl.glPushMatrix();
				Gl.glCallLists(str2.Length,Gl.GL_UNSIGNED_BYTE,System.Text.Encoding.ASCII.GetBytes(str2));
				Gl.glPopMatrix();
				Gl.glTranslated(0,20,0);
			}
			Gl.glPopAttrib();
			Gl.glPopMatrix();
		}
	}
}
