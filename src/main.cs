/*
 * Starts the program: creates the game object, opens a double-buffered GLUT window with a depth
 * buffer, routes its callbacks to the game and enters the GLUT loop.
 */
using Tao.OpenGl;
using Tao.FreeGlut;
using System.Drawing.Imaging;

namespace main
{
	class main_class
	{
		static string version = "v2.2.0";

		static void Main(string[] args)
		{
			tetris_class tetris = new tetris_class();

			Glut.glutInit();
			Glut.glutInitDisplayMode(Glut.GLUT_DOUBLE | Glut.GLUT_DEPTH);
			Glut.glutInitWindowPosition(0, 380);
			Glut.glutInitWindowSize(400, 450);
			Glut.glutCreateWindow("Tetris "+version+" --- © 2004 Jorin Vale");

			// Initialize runs once the window exists, since GL calls need its context; Display is
			// also the idle callback, so frames redraw continuously.
			tetris.Initialize();
			Glut.glutDisplayFunc(new Glut.DisplayCallback(tetris.Display));
			Glut.glutIdleFunc(new Glut.IdleCallback(tetris.Display));
			Glut.glutKeyboardFunc(new Glut.KeyboardCallback(tetris.KeyDown));
			Glut.glutSpecialFunc(new Glut.SpecialCallback(tetris.KeySpecialDown));
			Glut.glutSpecialUpFunc(new Glut.SpecialUpCallback(tetris.KeySpecialUp));
			Glut.glutReshapeFunc(new Glut.ReshapeCallback(tetris.Resize));

			Glut.glutMainLoop();
		}
	}
}
