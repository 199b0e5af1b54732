/*
 * Loads an image from the textures folder into an OpenGL texture with mipmaps, keeping its GL name
 * and pixel size; close deletes the GL texture.
 */
using Tao.OpenGl;
using System.Drawing;
using System.Drawing.Imaging;

namespace main
{
	public class texture
	{

	public int gl_id;
	public int width;
	public int height;

	public texture(string filename)
	{
			Bitmap textureImage;

			// The path is written with backslashes and converted to the platform separator, so
			// textures\a.png becomes textures/a.png where that separator is a slash.
			textureImage = new System.Drawing.Bitmap(("textures\\"+filename).Replace('\\', System.IO.Path.DirectorySeparatorChar));
			System.Drawing.Rectangle rectangle = new Rectangle(0, 0, textureImage.Width, textureImage.Height);

			this.width = textureImage.Width;
			this.height = textureImage.Height;

			//lock image
			BitmapData bitmapData = textureImage.LockBits(rectangle,ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Pixels are locked as 32-bit ARGB, which lies in memory as blue, green, red, alpha on
			// little-endian machines, matching the GL_BGRA upload format.
			Gl.glGenTextures(1,out gl_id);
			Gl.glBindTexture(Gl.GL_TEXTURE_2D,gl_id);
			Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA8, textureImage.Width, textureImage.Height, 0, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, bitmapData.Scan0);

			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR_MIPMAP_LINEAR);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_LINEAR);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAX_ANISOTROPY_EXT, 2);

			// gluBuild2DMipmaps uploads the image again together with every smaller level, which
			// the mipmapped filters sample.
			Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D,Gl.GL_RGBA, textureImage.Width, textureImage.Height, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, bitmapData.Scan0);

			//unlock image
			textureImage.UnlockBits(bitmapData);
		    // Once GL has copied the pixels, the bitmap is unlocked and disposed.
		    textureImage.Dispose();
	}

	/// <summary>
	/// Same load, but mode sets both filters; the font passes GL_LINEAR, which samples only the
	/// base level.
	/// </summary>
	public texture(string filename, int mode)
	{
		Bitmap textureImage;

		textureImage = new System.Drawing.Bitmap(("textures\\"+filename).Replace('\\', System.IO.Path.DirectorySeparatorChar));
		System.Drawing.Rectangle rectangle = new Rectangle(0, 0, textureImage.Width, textureImage.Height);

		this.width = textureImage.Width;
		this.height = textureImage.Height;

		//lock image
		BitmapData bitmapData = textureImage.LockBits(rectangle,ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		Gl.glGenTextures(1,out gl_id);
		Gl.glBindTexture(Gl.GL_TEXTURE_2D,gl_id);
		Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA8, textureImage.Width, textureImage.Height, 0, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, bitmapData.Scan0);

		Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, mode);
		Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, mode);

		Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D,Gl.GL_RGBA, textureImage.Width, textureImage.Height, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, bitmapData.Scan0);

		//unlock image
		textureImage.UnlockBits(bitmapData);
		textureImage.Dispose();
	}
	public void close()
	{
		Gl.glDeleteTextures(1,ref gl_id);
	}

	}
}
