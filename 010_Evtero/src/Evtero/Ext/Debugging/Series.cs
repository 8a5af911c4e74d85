/*
 * A fixed-size ring buffer of float samples pulled from a callback. Once Capacity is reached, each
 * new sample overwrites the oldest one. Low and High fall back to the buffered minimum and maximum
 * unless MinValue or MaxValue is set.
 */
using System;

namespace Evtero.Ext.Debugging
{
	public class Series
	{
		private readonly Func<float> _sample;
		private readonly float[] _points;
		private int _first;
		private int _count;

		public Series(int capacity, Func<float> sample)
		{
			if (capacity < 2)
				throw new ArgumentOutOfRangeException("capacity", "A series needs at least two points.");
			_sample = sample;
			_points = new float[capacity];
			Color = Color.White;
		}

		public float? MinValue { get; set; }

		public float? MaxValue { get; set; }

		public Color Color { get; set; }

		public int Capacity
		{
			get { return _points.Length; }
		}

		public int Count
		{
			get { return _count; }
		}

		public float this[int index]
		{
			// Index 0 is the oldest sample. With capacity 3 after four samples, _first is 1, so
			// index 2 reads slot 0.
			get { return _points[(_first + index) % _points.Length]; }
		}

		public float Low
		{
			get { return MinValue ?? Extreme(-1); }
		}

		public float High
		{
			get { return MaxValue ?? Extreme(1); }
		}

		public void Sample()
		{
			float value = _sample();
			if (_count < _points.Length)
			{
				_points[(_first + _count) % _points.Length] = value;
				_count++;
			}
			else
			{
				_points[_first] = value;
				_first = (_first + 1) % _points.Length;
			}
		}

		private float Extreme(int sign)
		{
			// With no samples, both extremes are 0.
			if (_count == 0)
				return 0;
			float result = this[0];
			for (int i = 1; i < _count; i++)
			{
				// A sign of -1 finds the minimum and +1 finds the maximum.
				if ((this[i] - result) * sign > 0)
					result = this[i];
			}
			return result;
		}
	}
}
