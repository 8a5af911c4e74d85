/*
 * Keeps a running average of the last count pushed values, using a ring buffer so each push
 * updates the mean without re-summing.
 */
namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
	public class DoubleTimingsCounter
	{
		private readonly int _count;

		private double[] _data;

		private double _average;

		private int _index;

		public DoubleTimingsCounter(int count)
		{
			_count = count;
			_index = 0;
			_data = new double[_count];
		}

		public void Push(double item)
		{
			double removed = _data[_index % _count];
			_data[_index % _count] = item;
			_index++;

			if (_index <= _count)
			{
				// While filling, this is the plain mean of the values pushed so far.
				_average = ((_index - 1) * _average + item) / _index;
			}
			else
			{
				// Once full, the overwritten oldest value leaves: count 3 holding 2, 4, 6 (average
				// 4), then pushing 9 gives 4 + (9 - 2) / 3 = 6.33.
				_average += (item - removed) / _count;
			} 
		}

		public float Average
		{
			get { return (float) _average; }
		}
	}
}
