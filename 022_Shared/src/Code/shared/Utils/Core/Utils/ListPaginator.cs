/*
 * Tracks a current index into a fixed array and raises CurrentChanged after every successful move.
 * A move outside the array throws InvalidOperationException instead of clamping.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public class ListPaginator<T> : IPaginator<T>
	{
		private readonly T[] _list;

		private int _index;

		public int CurrentIndex => _index;

		public T Current => _list[_index];

		public bool CanMoveForward => _index < _list.Length - 1;

		public bool CanMoveBackwards => _index > 0;

		public event Action CurrentChanged;

		public ListPaginator(T[] list, int initialIndex)
		{
			_list = list;
			// initialIndex must lie inside the array; an out-of-range value makes Current throw
			// IndexOutOfRangeException.
			_index = initialIndex;
		}

		public bool CanMoveTo(int index)
		{
			if (index >= 0)
			{
				return index < _list.Length;
			}
			return false;
		}

		public void MoveForward()
		{
			if (!CanMoveForward)
			{
				throw new InvalidOperationException();
			}
			_index++;
			OnCurrentChanged();
		}

		public void MoveBackwards()
		{
			if (!CanMoveBackwards)
			{
				throw new InvalidOperationException();
			}
			_index--;
			OnCurrentChanged();
		}

		public void MoveTo(int index)
		{
			if (!CanMoveTo(index))
			{
				throw new InvalidOperationException();
			}
			// Moving to the index that is already current still raises CurrentChanged.
			_index = index;
			OnCurrentChanged();
		}

		protected void OnCurrentChanged()
		{
			this.CurrentChanged?.Invoke();
		}
	}
}
