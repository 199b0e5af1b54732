namespace main
{
	public partial class picker
	{
		//halve the picked level's share and spread what it lost over the other levels
		private void adjust_probabality(int pickednum)
		{
			double[] share = new double[level_max_number];
			for(int i = 0; i < level_max_number; i++)
				share[i] = get_probability(i);

			double lost = share[pickednum] / 2;
			for(int i = 0; i < level_max_number; i++)
				share[i] += (i == pickednum) ? -lost : lost / (level_max_number - 1);

			double sum = 0;
			for(int i = 0; i < level_max_number - 1; i++)
			{
				sum += share[i];
				level_probability[i] = sum;
			}
		}
	}
}
