/*
 * Tests the game by driving it through its own entry points (key handlers, checkKeys, grid and
 * level draw calls, Display, Resize) inside one GLUT window, so every game object is built with a
 * GL context current. The play helpers build a game fixed to level 1, replay key presses and
 * frames, capture console output and read or set private fields through reflection. game_test
 * covers moving, turning, landing, clearing rows, scoring, the next piece, level changes, the
 * picker's shares, game over, the F1 and F2 keys and resizing. level_test builds each numbered
 * level directly and checks its special behaviour. Timers are steered by writing past or current
 * tick values into them rather than by waiting.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using Tao.OpenGl;
using Tao.FreeGlut;

namespace main
{
	//the game's classes need a current GL context: one GLUT window for all tests
	[SetUpFixture]
	public class gl_window
	{
		/// <summary>
		/// NUnit runs this once before the fixtures in namespace main, and nothing here closes the
		/// window, so every test shares its context and back buffer.
		/// </summary>
		[SetUp]
		public void open()
		{
			Glut.glutInit();
			// Double buffering keeps what play.frame draws in the back buffer, where lit_pixels
			// reads it back.
			Glut.glutInitDisplayMode(Glut.GLUT_DOUBLE | Glut.GLUT_DEPTH);
			// 400 by 450 matches the glOrtho bounds in frame, the 449 - y row flip in lit_pixels
			// and the size the resize test restores.
			Glut.glutInitWindowSize(400, 450);
			Glut.glutCreateWindow("Tetris tests");
		}
	}

	public class play
	{
		//a game as main starts it, with level 1 in place of the level picked at random
		public static tetris_class game()
		{
			tetris_class tetris = new tetris_class();
			tetris.Initialize();
			// The level Initialize chose is closed before it is swapped out, so tests start from a
			// known level.
			tetris.level.close();
			tetris.level = new level1_class(1, 1);
			return tetris;
		}

		//a key pressed and let go as GLUT reports it, with one frame's key check between
		public static void press(tetris_class tetris, int key)
		{
			// Releasing first makes the following down count as a new press even if the key was
			// left down; the f2 test shows a held key acts only once.
			tetris.KeySpecialUp(key, 0, 0);
			tetris.KeySpecialDown(key, 0, 0);
			tetris.checkKeys();
			tetris.KeySpecialUp(key, 0, 0);
		}

		//one frame drawn as tetris_class.Display draws it, left in the back buffer
		public static void frame(level_class level)
		{
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			// Top 0 and bottom 450 make y grow downward in window pixels, which is why lit_pixels
			// turns a y into row 449 - y.
			Gl.glOrtho(0, 400, 450, 0, -10000, 10000);
			level.draw();
		}

		public static string printed(Action action)
		{
			// The writer in use is saved so it can be put back once the action has run.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			action();
			Console.SetOut(console);
			return output.ToString();
		}

		public static object field(object owner, string name)
		{
			// The field is looked up on the object's runtime type; an unknown name makes GetField
			// return null, and the GetValue call then throws.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		//let a grid's special event timer run out
		public static void expire(grid_class grid)
		{
			grid.GetType().GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, 0L);
			// Setting dropTimer to the current tick keeps the next draw from also dropping the
			// piece, as the first game test shows, so only the special event acts.
			grid.dropTimer = DateTime.Now.Ticks;
		}

		public static string cells(figure piece)
		{
			string cells = "";
			// points holds offsets from gridx and gridy, so the string lists absolute cells in
			// array order; each entry ends with a space, so a search for "4,1 " cannot match
			// inside "4,10 ".
			foreach (square_class s in (square_class[]) typeof(figure).GetField("points", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(piece))
				cells += (s.x + piece.gridx) + "," + (s.y + piece.gridy) + " ";
			return cells;
		}
	}

	[TestFixture]
	public class game_test
	{
		[Test]
		public void start_picks_level_one_at_difficulty_one_and_the_piece_falls_when_the_drop_timer_runs_out()
		{
			tetris_class tetris = new tetris_class();
			tetris.Initialize();
			Assert.AreEqual(1, tetris.level_number);
			Assert.AreEqual(1, tetris.level.difficulty);
			grid_class grid = tetris.level.grid;
			// A drop timer set to now has not run out, so this draw leaves the piece at row 0.
			grid.dropTimer = DateTime.Now.Ticks;
			grid.draw();
			Assert.AreEqual(0, grid.piece.gridy);
			// Zero counts as long expired, so the next draw drops the piece one row.
			grid.dropTimer = 0;
			grid.draw();
			Assert.AreEqual(1, grid.piece.gridy);
		}

		[Test]
		public void arrows_move_the_piece_until_a_wall_or_a_full_square_stops_it()
		{
			tetris_class tetris = play.game();
			grid_class grid = tetris.level.grid;
			figure piece = grid.piece = new figure(FigureType.O, grid);
			play.press(tetris, Glut.GLUT_KEY_LEFT);
			// The O piece starts at gridx 4, so one step left gives 3.
			Assert.AreEqual(3, piece.gridx);
			for (int i = 0; i < 7; i++)
				play.press(tetris, Glut.GLUT_KEY_RIGHT);
			// Seven steps from 3 would reach 10, but an O at gridx 8 already covers columns 8 and
			// 9 against the wall.
			Assert.AreEqual(8, piece.gridx);
			// The piece sits in rows 0 and 1, so a full square at column 7, row 1 blocks the step
			// left.
			grid.square[7, 1].full = true;
			play.press(tetris, Glut.GLUT_KEY_LEFT);
			Assert.AreEqual(8, piece.gridx);

			grid.dropTimer = 0;
			play.press(tetris, Glut.GLUT_KEY_DOWN);
			Assert.AreEqual(1, piece.gridy);
			// A step down also restarts the drop timer, which was zero before the press.
			Assert.Greater(grid.dropTimer, 0);
		}

		[Test]
		public void up_and_page_down_turn_clockwise_end_back_and_a_colliding_turn_is_undone()
		{
			tetris_class tetris = play.game();
			grid_class grid = tetris.level.grid;
			figure piece = grid.piece = new figure(FigureType.T, grid);
			// Row 5 leaves room above the piece for the turned cells.
			piece.gridy = 5;
			string start = play.cells(piece);
			play.press(tetris, Glut.GLUT_KEY_UP);
			string turned = play.cells(piece);
			Assert.AreEqual("4,5 4,4 4,6 3,5 ", turned);
			play.press(tetris, Glut.GLUT_KEY_END);
			Assert.AreEqual(start, play.cells(piece));
			// Page down turns the same way as up, giving the same cells.
			play.press(tetris, Glut.GLUT_KEY_PAGE_DOWN);
			Assert.AreEqual(turned, play.cells(piece));

			play.press(tetris, Glut.GLUT_KEY_END);
			// 4,4 is one of the cells the turned T needs, so the turn is undone.
			grid.square[4, 4].full = true;
			play.press(tetris, Glut.GLUT_KEY_UP);
			Assert.AreEqual(start, play.cells(piece));

			piece = grid.piece = new figure(FigureType.O, grid);
			start = play.cells(piece);
			play.press(tetris, Glut.GLUT_KEY_UP);
			Assert.AreEqual(start, play.cells(piece));

			//I, S and Z switch between two positions whichever way they turn
			piece = grid.piece = new figure(FigureType.I, grid);
			piece.gridy = 10;
			start = play.cells(piece);
			play.press(tetris, Glut.GLUT_KEY_UP);
			turned = play.cells(piece);
			Assert.AreEqual("4,10 4,9 4,11 4,12 ", turned);
			play.press(tetris, Glut.GLUT_KEY_END);
			Assert.AreEqual(start, play.cells(piece));
			play.press(tetris, Glut.GLUT_KEY_END);
			Assert.AreEqual(turned, play.cells(piece));
			play.press(tetris, Glut.GLUT_KEY_UP);
			Assert.AreEqual(start, play.cells(piece));
			// With 4,9 full the turn fails; after clearing it, the next END still gives the turned
			// cells, so a failed turn leaves the piece as it was.
			grid.square[4, 9].full = true;
			play.press(tetris, Glut.GLUT_KEY_END);
			grid.square[4, 9].full = false;
			play.press(tetris, Glut.GLUT_KEY_END);
			Assert.AreEqual(turned, play.cells(piece));
			grid.square[3, 10].full = true;
			play.press(tetris, Glut.GLUT_KEY_UP);
			grid.square[3, 10].full = false;
			play.press(tetris, Glut.GLUT_KEY_UP);
			Assert.AreEqual(start, play.cells(piece));
		}

		[Test]
		public void a_landed_piece_is_placed_dimmed_and_full_rows_clear_scoring_100_200_400()
		{
			level_class level = new level1_class(1, 1);
			grid_class grid = level.grid;
			figure piece = grid.piece = new figure(FigureType.O, grid);
			// At gridy 18 the O covers rows 18 and 19 and cannot fall further, so the draw lands
			// it.
			piece.gridy = 18;
			grid.dropTimer = 0;
			grid.draw();
			Assert.IsTrue(grid.square[4, 19].full);
			// Placed squares keep the piece's colour with red scaled by 0.9.
			Assert.AreEqual(piece.color.red * 0.9f, grid.square[4, 19].color.red, 1e-6);
			Assert.AreEqual(0, level.lines);

			for (int x = 0; x < 10; x++)
			{
				grid.square[x, 17].full = true;
				// Rows 18 and 19 lack columns 8 and 9, which the O at gridx 8 fills, making rows
				// 17, 18 and 19 full.
				grid.square[x, 18].full = grid.square[x, 19].full = x < 8;
			}
			grid.square[0, 16].full = true;
			piece = grid.piece = new figure(FigureType.O, grid);
			piece.gridx = 8;
			piece.gridy = 18;
			grid.dropTimer = 0;
			grid.draw();
			Assert.AreEqual(3, level.lines);
			// Three rows cleared at once score 100, then 200, then 400.
			Assert.AreEqual(100 + 200 + 400, level.score);
			// The square at column 0, row 16 falls three rows to row 19 once the three rows below
			// it clear.
			Assert.IsTrue(grid.square[0, 19].full);
			Assert.IsFalse(grid.square[1, 19].full);

			for (int x = 0; x < 10; x++)
				grid.square[x, 19].full = true;
			// One invinsible square keeps the full row from clearing.
			grid.square[5, 19].invinsible = true;
			grid.checkForLines();
			Assert.AreEqual(3, level.lines);
		}

		[Test]
		public void the_next_piece_comes_in_on_landing_and_the_status_prints_every_character()
		{
			//blank glyphs are 16 pixels wide, 10 apart; fonts that earlier tests left open keep no lists to hide a missing glyph
			Gl.glDeleteLists(1, 1 << 20);
			level_class level = new level4_class(1, 1);
			figure next = level.grid.next;
			level.grid.piece.gridy = 18;
			level.grid.dropTimer = 0;
			level.grid.draw();
			// On landing the waiting piece becomes the current one and a new waiting piece is
			// made.
			Assert.AreSame(next, level.grid.piece);
			Assert.AreNotSame(next, level.grid.next);

			play.frame(level);
			// "Level 1: Worst case scenario" has 28 characters: 27 steps of 10 plus the last
			// 16-pixel glyph gives 286 lit pixels.
			Assert.AreEqual(10 * 27 + 16, lit_pixels(9, 0), "Level 1: Worst case scenario");
			// "Next:" has 5 characters: 4 steps of 10 plus 16 gives 56.
			Assert.AreEqual(10 * 4 + 16, lit_pixels(333, 220), "Next:");

			//printing leaves depth test, blending and texturing as it found them
			Gl.glEnable(Gl.GL_DEPTH_TEST);
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glDisable(Gl.GL_TEXTURE_2D);
			font_class font = new font_class();
			font.print(10, 430, "Score: 0", 1);
			Assert.AreEqual("TrueFalseFalse", enabled());
			font.print(10, 1, 4, 1, "Level 1", 0);
			Assert.AreEqual("TrueFalseFalse", enabled());
		}

		static string enabled()
		{
			// The test string is depth test, blending and texturing in that order, so
			// "TrueFalseFalse" means only depth testing is on.
			return "" + Gl.glIsEnabled(Gl.GL_DEPTH_TEST) + Gl.glIsEnabled(Gl.GL_BLEND) + Gl.glIsEnabled(Gl.GL_TEXTURE_2D);
		}

		static int lit_pixels(int y, int from_x)
		{
			byte[] row = new byte[400 * 3];
			// GL counts pixel rows from the bottom, so window row y is read as 449 - y; each pixel
			// takes three bytes, red first.
			Gl.glReadPixels(0, 449 - y, 400, 1, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, row);
			int lit = 0;
			for (int x = from_x; x < 400; x++)
				if (row[3 * x] == 255)
					lit++;
			return lit;
		}

		[Test]
		public void lines_required_start_the_next_level_with_score_and_view_carried_over()
		{
			tetris_class tetris = play.game();
			// Level 8 is set while the level object stays level 1, so only the level number
			// decides what comes next.
			tetris.level_number = 8;
			tetris.level.lines = tetris.level.lines_required;
			tetris.level.score = 700;
			tetris.level.draw3d = false;
			tetris.Display();
			Assert.AreEqual(9, tetris.level_number);
			Assert.AreEqual(2, tetris.level.difficulty);
			Assert.AreEqual(0, tetris.level.lines);
			Assert.AreEqual(700, tetris.level.score);
			Assert.IsFalse(tetris.level.draw3d);
		}

		static double[] shares(picker picker)
		{
			// level_probability holds 12 cumulative bounds for 13 levels; each share is the gap
			// between neighbouring bounds, with 0 before the first and 1 after the last, matching
			// the bounds adjust_probabality writes.
			double[] share = new double[13];
			for (int i = 0; i < 13; i++)
				share[i] = (i < 12 ? picker.level_probability[i] : 1) - (i > 0 ? picker.level_probability[i - 1] : 0);
			return share;
		}

		[Test]
		public void the_picker_halves_the_picked_levels_share_and_keeps_every_level_possible()
		{
			picker picker = new picker();
			for (int n = 0; n < 5; n++)
			{
				double[] before = shares(picker);
				level_class level = picker.pickLevel(1, 1);
				// A type named levelN_class gives N after the first five letters, and N - 1 is its
				// index.
				int picked = int.Parse(level.GetType().Name.Split('_')[0].Substring(5)) - 1;
				double[] after = shares(picker);
				for (int i = 0; i < 13; i++)
					Assert.AreEqual(i == picked ? before[i] / 2 : before[i] + before[picked] / 24, after[i], 1e-9);
				level.close();
			}
			// After five picks every share is still above zero, since halving never reaches it.
			foreach (double share in shares(picker))
				Assert.Greater(share, 0);
		}

		[Test]
		public void a_new_piece_without_room_ends_the_game()
		{
			level_class level = new level1_class(1, 1);
			grid_class grid = level.grid;
			// Row 2 is full except column 0, so the O in rows 0 and 1 cannot fall and lands at the
			// top, leaving no room for the piece that follows.
			for (int x = 1; x < 10; x++)
				grid.square[x, 2].full = true;
			grid.piece = new figure(FigureType.O, grid);
			grid.dropTimer = 0;
			Assert.AreEqual("Game Over!\n", play.printed(grid.draw));
			Assert.IsTrue(level.done);
		}

		[Test]
		public void f1_switches_between_the_3d_and_the_2d_view()
		{
			tetris_class tetris = play.game();
			play.press(tetris, Glut.GLUT_KEY_F1);
			Assert.IsFalse(tetris.level.draw3d);
			play.press(tetris, Glut.GLUT_KEY_F1);
			Assert.IsTrue(tetris.level.draw3d);
		}

		[Test]
		public void f2_held_skips_one_level_a_press()
		{
			tetris_class tetris = play.game();
			tetris.KeySpecialUp(Glut.GLUT_KEY_F2, 0, 0);
			tetris.KeySpecialDown(Glut.GLUT_KEY_F2, 0, 0);
			// The key stays down across two checkKeys calls, yet the message prints once.
			Assert.AreEqual("Cheating past level 1...\n", play.printed(delegate {
				tetris.checkKeys();
				tetris.checkKeys();
			}));
			// The skip takes effect on the next Display.
			tetris.Display();
			Assert.AreEqual(2, tetris.level_number);
		}

		[Test]
		public void resizing_the_window_sets_the_viewport_to_its_new_size()
		{
			tetris_class tetris = new tetris_class();
			tetris.Resize(800, 900);
			int[] viewport = new int[4];
			Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
			// The viewport is read between the two calls, and the old size is restored before the
			// assert, so later pixel reads still see 400 by 450.
			tetris.Resize(400, 450);
			Assert.AreEqual(new int[] { 0, 0, 800, 900 }, viewport);
		}
	}

	/// <summary>
	/// Opens the level's light, darkness and flash timer to the tests.
	/// </summary>
	public class level13_probe : level13_class
	{
		public level13_probe() : base(13, 1) { }
		public float light_now { get { return light; } }
		public float darkness_now { get { return darkness; } }
		public long flash_at { set { lighttimer = value; } }
	}

	[TestFixture]
	public class level_test
	{
		[Test]
		public void level1_waves_its_flag_behind_the_board_for_5_lines()
		{
			level1_class level = new level1_class(1, 1);
			play.frame(level);
			Assert.AreEqual(0.3f, level.xrot, 1e-6);
			Assert.AreEqual(5, level.lines_required);
		}

		[Test]
		public void level2_turns_a_piece_into_another_kind_if_it_fits_with_triangles_behind()
		{
			level_class level = new level2_class(2, 1);
			grid_class grid = level.grid;
			figure piece = grid.piece;
			piece.gridy = 5;
			FigureType kind = piece.type;
			piece.Rotate(RotateDirection.ClockWise);
			Assert.AreNotEqual(kind, piece.type);

			kind = piece.type;
			string cells = play.cells(piece);
			for (int x = 0; x < 10; x++)
				for (int y = 0; y < 20; y++)
					grid.square[x, y].full = !cells.Contains(x + "," + y + " ");
			piece.Rotate(RotateDirection.ClockWise);
			Assert.AreEqual(kind, piece.type);

			play.frame(level);
			// Drawing sets lastMs, read through play.field.
			Assert.AreNotEqual(0L, play.field(level, "lastMs"));
		}

		[Test]
		public void level3_drops_faster_than_level1_with_stars_behind()
		{
			level3_class level = new level3_class(3, 1);
			Assert.Less(level.grid.dropSpeed, new level1_class(1, 1).grid.dropSpeed);
			play.frame(level);
			Assert.Greater(level.spin, 0);
		}

		[Test]
		public void level4_starts_with_rows_11_to_19_in_a_brick_checkerboard()
		{
			level4_class level = new level4_class(4, 1);
			for (int x = 0; x < 10; x++)
				for (int y = 0; y < 20; y++)
				{
					// Bricks sit in rows 11 to 19 where x + y is even, so row 11 has them at
					// columns 1, 3, 5, 7 and 9.
					bool brick = y >= 11 && (x + y) % 2 == 0;
					Assert.AreEqual(brick, level.grid.square[x, y].full);
					Assert.AreEqual(brick, level.grid.square[x, y].texture_id == level.static_block_texture.gl_id);
				}
		}

		static string row(grid_class grid, int y)
		{
			string row = "";
			for (int x = 0; x < 10; x++)
				row += grid.square[x, y].full ? (grid.square[x, y].invinsible ? "#" : "o") : ".";
			return row;
		}

		[Test]
		public void level5_gate_slides_sideways_and_moves_down_when_a_row_below_clears()
		{
			level_class level = new level5_class(5, 1);
			grid_class grid = level.grid;
			Assert.AreEqual("###....###", row(grid, 10));
			play.expire(grid);
			grid.draw();
			// One expired event moves the gate one column right.
			Assert.AreEqual("####....##", row(grid, 10));

			for (int x = 0; x < 10; x++)
				grid.square[x, 15].full = true;
			grid.checkForLines();
			Assert.AreEqual(1, level.lines);
			// Clearing row 15 below the gate moves everything above it, the gate included, down
			// one row to row 11.
			Assert.AreEqual("####....##", row(grid, 11));
			play.expire(grid);
			grid.draw();
			Assert.AreEqual("#####....#", row(grid, 11));
		}

		[Test]
		public void level6_pushes_ice_up_a_column_and_a_row_with_ice_never_clears()
		{
			level_class level = new level6_class(6, 1);
			grid_class grid = level.grid;
			for (int x = 0; x < 10; x++)
				grid.square[x, 19].full = true;
			play.expire(grid);
			grid.draw();
			string bottom = row(grid, 19);
			// One square of the full bottom row has turned to ice.
			Assert.AreEqual(9, bottom.Split('o').Length - 1);
			// The ice takes the place of a square pushed up into row 18 in the same column.
			Assert.AreEqual(bottom.IndexOf('#'), row(grid, 18).IndexOf('o'));
			Assert.AreEqual(0, level.lines);
		}

		[Test]
		public void level7_pieces_do_not_turn_and_3_lines_win()
		{
			level_class level = new level7_class(7, 1);
			foreach (figure piece in new figure[] { level.grid.piece, level.grid.next })
			{
				piece.gridy = 5;
				string cells = play.cells(piece);
				piece.Rotate(RotateDirection.ClockWise);
				Assert.AreEqual(cells, play.cells(piece));
			}
			Assert.AreEqual(3, level.lines_required);
		}

		[Test]
		public void level8_mirrors_left_and_right_while_the_board_shows_its_back()
		{
			level8_class level = new level8_class(8, 1);
			figure piece = level.grid.piece;
			level.yrotticks = DateTime.Now.Ticks;
			play.frame(level);
			piece.Move(MoveDirection.Left);
			Assert.AreEqual(3, piece.gridx);
			// Ticks are 100 nanoseconds, so this dates the turn 1.8 seconds back, showing the
			// board's back; left then moves the piece right to 4.
			level.yrotticks = DateTime.Now.Ticks - 180 * 100000L;
			play.frame(level);
			piece.Move(MoveDirection.Left);
			Assert.AreEqual(4, piece.gridx);
		}

		[Test]
		public void level9_shifts_one_row_right_wrapping_round_but_never_into_the_piece()
		{
			level_class level = new level9_class(9, 1);
			grid_class grid = level.grid;
			grid.piece = new figure(FigureType.T, grid);
			for (int x = 0; x < 10; x++)
				for (int y = 0; y < 20; y++)
					grid.square[x, y].full = y < 2 ? !play.cells(grid.piece).Contains(x + "," + y + " ") : x == 9;
			string top = row(grid, 0) + row(grid, 1);
			int shifts = 0;
			for (int n = 0; n < 30; n++)
			{
				play.expire(grid);
				grid.draw();
				Assert.IsTrue(grid.piece.CanMove());
			}
			Assert.AreEqual(top, row(grid, 0) + row(grid, 1));
			for (int y = 2; y < 20; y++)
			{
				Assert.AreEqual(9, row(grid, y).Split('.').Length - 1);
				// A square that started at column 9 and moved right k times, wrapping, sits at (9
				// + k) % 10, so (index + 1) % 10 gives k; moved twice it sits at 1, giving 2.
				shifts += (row(grid, y).IndexOf('o') + 1) % 10;
			}
			// 30 events give 30 shifts in all: one row one step each time.
			Assert.AreEqual(30, shifts);
		}

		[Test]
		public void level10_shifts_rows_faster_than_level9_for_1_line()
		{
			level_class level = new level10_class(10, 1);
			Assert.IsInstanceOf(typeof(grid9), level.grid);
			// A smaller special_event value makes the row shifts come sooner.
			Assert.Less(level.grid.special_event, new level9_class(9, 1).grid.special_event);
			Assert.AreEqual(1, level.lines_required);
		}

		[Test]
		public void level11_shifts_a_row_and_shakes_the_board_that_way_for_2_lines()
		{
			level_class level = new level11_class(11, 1);
			grid_class grid = level.grid;
			for (int y = 0; y < 20; y++)
				grid.square[8, y].full = true;
			play.expire(grid);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			grid.draw();
			float[] matrix = new float[16];
			Gl.glGetFloatv(Gl.GL_MODELVIEW_MATRIX, matrix);
			int moved = 0;
			for (int y = 0; y < 20; y++)
				if (!grid.square[8, y].full)
					moved += grid.square[9, y].full ? 1 : -1;
			// matrix[12] is the x translation of the column-major modelview matrix, so its sign
			// gives the shake's direction.
			Assert.AreEqual(Math.Sign(matrix[12]), moved);
			Assert.AreEqual(2, level.lines_required);
		}

		[Test]
		public void level12_brings_only_s_and_z_pieces()
		{
			level_class level = new level12_class(12, 1);
			grid_class grid = level.grid;
			for (int n = 0; n < 5; n++)
			{
				Assert.That(grid.piece.type == FigureType.S || grid.piece.type == FigureType.Z);
				Assert.That(grid.next.type == FigureType.S || grid.next.type == FigureType.Z);
				while (grid.piece.Move(MoveDirection.Down)) ;
				grid.dropTimer = 0;
				grid.draw();
			}
		}

		[Test]
		public void level13_flashes_the_light_on_fading_deeper_each_time_and_a_line_brings_it_back()
		{
			level13_probe level = new level13_probe();
			play.frame(level);
			Assert.AreEqual(1f, level.light_now);
			// A flash time of long.MaxValue is never reached, so the light fades, to 0.9 after one
			// frame.
			level.flash_at = long.MaxValue;
			play.frame(level);
			Assert.AreEqual(0.9f, level.light_now, 1e-6);
			float darkness = level.darkness_now;
			// A flash time of 0 is already due, so the light returns to 1 and the next fade starts
			// from a deeper darkness.
			level.flash_at = 0;
			play.frame(level);
			Assert.AreEqual(1f, level.light_now);
			Assert.Greater(level.darkness_now, darkness);

			level.flash_at = long.MaxValue;
			play.frame(level);
			// One line cleared brings the light back to 1.
			level.lines = 1;
			play.frame(level);
			Assert.AreEqual(1f, level.light_now);
		}
	}
}
