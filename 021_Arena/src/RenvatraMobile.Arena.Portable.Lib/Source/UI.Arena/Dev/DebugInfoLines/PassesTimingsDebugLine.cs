/*
 * Shows the averaged timing of one rendering pass, picked by index from the performance
 * collector's pass names and timings. Each refresh pushes the pass's current timing, cast to int,
 * into a 60-sample running average, and the line hides itself while that average stays below 1.
 */
using Evtero;

using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
	public class PassesTimingsDebugLine : DebugLine
	{
		private readonly int _passWindowIndex;

		private readonly IntTimingsCounter _intTimingsCounter;

		public PassesTimingsDebugLine(int priority, int passWindowIndex)
			: base(priority, 1)
		{
			_passWindowIndex = passWindowIndex;
			_intTimingsCounter = new IntTimingsCounter(60);
		}

		protected override void UpdateDebugLine(GameTime gameTime)
		{
			_intTimingsCounter.Push((int) PerformanceCollector.PassTimings[_passWindowIndex]);
			// Visibility is recomputed on every refresh, so a pass that drops below 1 disappears
			// and returns when it slows again.
			IsVisible = _intTimingsCounter.Average >= 1;
			// Format {1,2:F0} shows the average right-aligned in two characters with no decimals.
			string message = string.Format("{0}: {1,2:F0}", PerformanceCollector.Passes[_passWindowIndex],
				_intTimingsCounter.Average);
			Update(message);
		}

		/// <summary>
		/// Same windowed running average as DoubleTimingsCounter, but over ints and returning the
		/// average as double.
		/// </summary>
		public class IntTimingsCounter
		{
			private readonly int _count;

			private int[] _data;

			private double _average;

			private int _index;

			public IntTimingsCounter(int count)
			{
				_count = count;
				_data = new int[_count];
				_average = 0;
			}

			public void Push(int item)
			{
				double removed = _data[_index % _count];
				_data[_index % _count] = item;
				_index++;

				if (_index <= _count)
				{
					_average = ((_index - 1) * _average + item) / _index;
				}
				else
				{
					_average += (item - removed) / _count;
				} 
			}

			public double Average
			{
				get { return _average; }
			}
		}
	}
}
