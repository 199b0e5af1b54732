namespace main
{
	using System;
	using Tao.OpenGl;
	using Tao.FreeGlut;

	/// <summary>
	/// Owns the current level and polls held special keys once per frame.
	/// </summary>
	public class tetris_class
	{
		public bool[] keys;
		public long[] keytimers;
		public bool finished;
		/// <summary>
		/// Ticks are in 100 ns units.
		/// </summary>
		public long lastMs = DateTime.Now.Ticks;

		public picker picker = new picker();

		public level_class level;
		public int level_number;
		public int difficulty;

		public void Initialize()
		{
			Gl.glShadeModel(Gl.GL_SMOOTH);
			Gl.glClearColor(0.0f, 0.0f, 0.0f, 0.0f);
			Gl.glClearDepth(1.0f);
			Gl.glDepthFunc(Gl.GL_LEQUAL);
			Gl.glEnable(Gl.GL_DEPTH_TEST);
			Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);
			Gl.glHint(Gl.GL_POINT_SMOOTH_HINT, Gl.GL_NICEST);
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();

			difficulty = 1;
			level_number = 1;

			level = picker.pickLevel(level_number, difficulty);

			keys = new bool[256];
			keytimers = new long[256];

			// Timers start at now, so a key already held at startup waits one timeout before
			// acting.
			long now = DateTime.Now.Ticks;
			for(int i = 0; i < 256; i++)
				keytimers[i] = now;
		}

		public void Resize (int newx, int newy) {
			Gl.glViewport(0, 0, newx, newy);
		}

		public void checkKeys()
		{
			// 20000000 / 10 ticks is 0.2 s between repeats. Left and right use 0.66 of that (about
			// 0.13 s), and down uses half (0.1 s).
			long timeout = (long) 20000000.0 / 10;
			long now = DateTime.Now.Ticks;
	
			if(keys[Glut.GLUT_KEY_PAGE_UP] == true)
			{
			}

			if(keys[Glut.GLUT_KEY_END] == true)
			{
				if(now - keytimers[Glut.GLUT_KEY_END] > timeout)
				{
					keytimers[Glut.GLUT_KEY_END] = now;
					level.grid.piece.Rotate(RotateDirection.CounterClockWise);
				}
			}

			if(keys[Glut.GLUT_KEY_HOME] == true)
			{
			}
			
			if(keys[Glut.GLUT_KEY_PAGE_DOWN] == true)
			{
				if(now - keytimers[Glut.GLUT_KEY_PAGE_DOWN] > timeout)
				{
					keytimers[Glut.GLUT_KEY_PAGE_DOWN] = now;
					level.grid.piece.Rotate(RotateDirection.ClockWise);
				}
			}

			if(keys[Glut.GLUT_KEY_UP] == true) //rotate
			{
				if(now - keytimers[Glut.GLUT_KEY_UP] > timeout)
				{
					keytimers[Glut.GLUT_KEY_UP] = now;
					level.grid.piece.Rotate(RotateDirection.ClockWise);
				}
			}
			
			if(keys[Glut.GLUT_KEY_LEFT] == true) //move to left
			{
				if(now - keytimers[Glut.GLUT_KEY_LEFT] > timeout * 0.66)
				{
					keytimers[Glut.GLUT_KEY_LEFT] = now;
					level.grid.piece.Move(MoveDirection.Left);
				}
			}
			
			if(keys[Glut.GLUT_KEY_DOWN] == true) //move downwards faster
			{
				if(now - keytimers[Glut.GLUT_KEY_DOWN] > timeout / 2)
				{
					keytimers[Glut.GLUT_KEY_DOWN] = now;
					if(level.grid.piece.Move(MoveDirection.Down) == true)
						level.grid.dropTimer = now;
				}
			}

			if(keys[Glut.GLUT_KEY_RIGHT] == true)
			{
				if(now - keytimers[Glut.GLUT_KEY_RIGHT] > timeout * 0.66)
				{
					keytimers[Glut.GLUT_KEY_RIGHT] = now;
					level.grid.piece.Move(MoveDirection.Right);
				}
			}

			if(keys[Glut.GLUT_KEY_F1] == true) //go from 2d to 3d
			{
				if(now - keytimers[Glut.GLUT_KEY_F1] > timeout)
				{
					keytimers[Glut.GLUT_KEY_F1] = now;
					level.draw3d = !level.draw3d;
				}
			}

			if(keys[Glut.GLUT_KEY_F2] == true) //jump to next level
			{
				if(now - keytimers[Glut.GLUT_KEY_F2] > timeout)
				{
					keytimers[Glut.GLUT_KEY_F2] = now;
					level.lines = level.lines_required;
					Console.WriteLine("Cheating past level {0}...",level_number);
				}
			}
		}

		public void Display ()
		{
			checkKeys();

			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			// Putting window height at the top flips y, so it grows downward like grid rows. The
			// wide depth range contains the 0..20 cube depth.
			Gl.glOrtho(0,Glut.glutGet(Glut.GLUT_WINDOW_WIDTH),Glut.glutGet(Glut.GLUT_WINDOW_HEIGHT),0,-10000,10000);
	
			if(level.level_win() == true)
			{
				// Score and the 2D/3D mode carry over into the next level.
				int score = level.score;
				bool draw3d = level.draw3d;

				level_number++;
				level.close();

				// Levels 1-5 give difficulty 1 and levels 6-10 give difficulty 2.
				difficulty = (int) Math.Ceiling(((double) level_number)/5);
				Console.WriteLine("Difficulty: {0}", difficulty);

				level = picker.pickLevel(level_number, difficulty);

				level.draw3d = draw3d;
				GC.Collect();
				level.score = score;
			}

			if(level.done)
			{
				Environment.Exit(0);
			}
		
			level.draw();
			Gl.glFlush();

			Glut.glutSwapBuffers();
		}

		public void KeyDown(byte key, int x, int y)
		{
			if(key == 27)//ASCII code for escape key
			{
				Console.WriteLine("Ending Execution.");
				Environment.Exit(0);
			}
		}

		public void KeySpecialDown(int key, int x, int y) //for non-ascii keys
		{
			// GLUT special codes index the 256-entry arrays, and anything outside is ignored.
			if(key < 256 && key >= 0)
				keys[key] = true;
		}

		public void KeySpecialUp(int key, int x, int y)
		{
			if(key < 256 && key >=0) //make sure that the key fits in the key arrays
			{
				keys[key] = false;
				// Zeroing the timer lets the next press act at once, because now - 0 always
				// exceeds the timeout.
				keytimers[key] = 0;
			}
		}
	}
}
