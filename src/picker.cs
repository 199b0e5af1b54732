/*
 * Picks which of 13 level classes to build next by drawing a random number and finding its bucket
 * among the cumulative thresholds in level_probability.
 */
using System;

namespace main
{
	public partial class picker
	{
		public static int level_max_number = 13;
		public double[] level_probability;

		private Random rnd;

		public picker()
		{
			// Twelve thresholds (i+1)/13 split [0,1) into 13 equal buckets: 1/13, 2/13, up to
			// 12/13.
			level_probability = new double[level_max_number-1];
			for(int i = 0; i < level_max_number-1; i++)
				level_probability[i] = (double)(i+1)/(double) level_max_number;

			rnd = new Random();
		}

		/// <summary>
		/// Width of bucket levelnum: the first threshold for 0, what lies above the last for 12 (1
		/// - 12/13 = 1/13), otherwise the gap between neighbors.
		/// </summary>
		private double get_probability(int levelnum)
		{
			if(levelnum == 0)
				return level_probability[0];
			else if(levelnum < level_max_number - 1)
				return level_probability[levelnum] - level_probability[levelnum-1];
			else
				return 1-level_probability[levelnum-1];
		}

		private int pick() {
			// Draws a value in [0,1) in steps of one billionth; at or below the first threshold it
			// keeps 0, above the last it gives 12, and 0.5 lies between 6/13 and 7/13 and picks 6.
			double rndnum = rnd.Next(1000000000)/1000000000.0;
			int pickednum = 0;

			for(int i = 0; i < level_probability.Length-1; i++)
				if(rndnum > level_probability[i] && rndnum <= level_probability[i+1])
					pickednum = i+1;

			if(rndnum > level_probability[level_probability.Length-1])
				pickednum = level_probability.Length;

			// The choice goes to adjust_probabality before returning; pick reads level_probability
			// afresh on each call.
			adjust_probabality(pickednum);

			return pickednum;
		}

		public level_class pickLevel(int level_number, int difficulty)
		{
			int level = pick();

			level_class temp;

			// Index 0 to 12 maps to level1 to level13; any other value is logged and falls back to
			// level1.
			switch(level)
			{
				case 0:
					temp = new level1_class(level_number, difficulty);
					break;
				case 1:
					temp = new level2_class(level_number, difficulty);
					break;
				case 2:
					temp = new level3_class(level_number, difficulty);
					break;
				case 3:
					temp = new level4_class(level_number, difficulty);
					break;
				case 4:
					temp = new level5_class(level_number, difficulty);
					break;
				case 5:
					temp = new level6_class(level_number, difficulty);
					break;
				case 6:
					temp = new level7_class(level_number, difficulty);
					break;
				case 7:
					temp = new level8_class(level_number, difficulty);
					break;
				case 8:
					temp = new level9_class(level_number, difficulty);
					break;
				case 9:
					temp = new level10_class(level_number, difficulty);
					break;
				case 10:
					temp = new level11_class(level_number, difficulty);
					break;
				case 11:
					temp = new level12_class(level_number, difficulty);
					break;
				case 12:
					temp = new level13_class(level_number, difficulty);
					break;
				default:
					Console.WriteLine("no matching level for " + level);
					temp = new level1_class(level_number, difficulty);
					break;
			}

			return temp;
		}
	}
}
