/*
 * Keeps a running average of the last count values in a ring buffer, updating it in constant time
 * on each Push.
 */
namespace SYDENOR.Common.PerfomanceMonitor
{
	public class DoubleTimingsCounter
	{
		readonly int _count;
		readonly double[] _data;

		int _index;
		double _average;

		public DoubleTimingsCounter(int count)
		{
			_count = count;
			_index = 0;
			_data = new double[_count];
		}

		/// <summary>
		/// Until the buffer fills, this is a cumulative mean. After that, the overwritten value's
		/// share is swapped for the new one. With count 3, pushing 2, 4, 6, 8 gives 2, 3, 4, then 4
		/// + (8 - 2) / 3 = 6.
		/// </summary>
		public void Push(double item)
		{
			double itemToRemove = _data[_index % _count];
			_data[_index%_count] = item;
			_index++;
			if (_index <= _count)
			{
				_average = (((_index - 1)*_average) + item)/(_index);
			}
			else
			{
				_average += (item - itemToRemove) / _count;
			}
		}

		public float Average => (float) _average;
	}
}
