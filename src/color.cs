/*
 * Holds an RGBA color as floats and sends it to OpenGL as the current color, which the vertices
 * drawn after it take, as square and font drawing do before emitting geometry.
 */
using Tao.OpenGl;

namespace main{
public class color
{
	public float red;
	public float green;
	public float blue;
	public float alpha;

	public color()
	{
		red = 0;
		green = 0;
		blue = 0;
		alpha = 1;
	}

	public color(float new_red, float new_green, float new_blue)
	{
		red = new_red;
		green = new_green;
		blue = new_blue;
		alpha = 1;
	}

	public color(float new_red, float new_green, float new_blue, float new_alpha)
	{
		red = new_red;
		green = new_green;
		blue = new_blue;
		alpha = new_alpha;
	}

	/// <summary>
	/// Integer channels are divided by 256, so 128 becomes 0.5 and 255 becomes about 0.996.
	/// </summary>
	public color(int new_red, int new_green, int new_blue, int new_alpha)
	{
		red = (float) (new_red / 256.0);
		green = (float) (new_green / 256.0);
		blue = (float) (new_blue / 256.0);
		alpha = (float) (new_alpha / 256.0);
	}

	public void set()
	{
		Gl.glColor4f(red,green,blue,alpha);
	}
}
}
