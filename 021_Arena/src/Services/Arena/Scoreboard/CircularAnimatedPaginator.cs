/*
 * Carousel paging for scene nodes. A fixed row of placeholder containers shows a window of items
 * taken from a circular list around the current item. Moving forward or backward runs animations
 * supplied by the caller. A move first fills the entering edge placeholder, awaits the item
 * animations and the row animation together, shifts the list anchor, rebuilds the placeholders,
 * awaits the center callback, and then raises CurrentChanged. The _scrolling flag makes a second
 * move throw while one is in progress.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.FriendScoreboard
{
	public class CircularAnimatedPaginator<T>
		where T : ContainerNode
	{
		private readonly ContainerNode[] _placeholders;
		private readonly CircularListWithShift<T> _circularList;
		private readonly Func<Task> _forward;
		private readonly Func<Task> _backward;
		private readonly Func<T, Task> _fromCenter;
		private readonly Func<T, Task> _toCenter;
		private readonly Action<T> _selected;
		private readonly Action<T> _notSelected;
		private readonly Func<Task> _center;
		private readonly int _selectedPlaceholder;
		private readonly int _initialSelectedIndex;
		private bool _scrolling;

		public event Action<T, T, MoveDirection> CurrentChanged = (a, b, c) => { };

		public CircularAnimatedPaginator(
			ContainerNode[] placeholders,
			Func<Task> forward,
			Func<Task> center,
			Func<Task> backward,
			Func<T, Task> fromCenter,
			Func<T, Task> toCenter,
			Action<T> selected,
			Action<T> notSelected,
			T[] items,
			int initialSelectedIndex,
			int selectedPlaceholder)
		{
			// At least three placeholders are needed, because the first and last ones are filled
			// only during a move.
			if (placeholders.Length <= 2)
			{
				throw new ArgumentException("Not enough placeholders", nameof(placeholders));
			}

			// Items must cover the placeholders shown at rest, which exclude the first and last;
			// for example, 5 placeholders need at least 3 items.
			if (items.Length < placeholders.Length - 2)
			{
				throw new ArgumentException("Not enough items", nameof(items));
			}

			_placeholders = placeholders;
			_forward = forward;
			_backward = backward;
			_fromCenter = fromCenter;
			_toCenter = toCenter;
			_selected = selected;
			_notSelected = notSelected;
			_center = center;
			_initialSelectedIndex = initialSelectedIndex;
			_selectedPlaceholder = selectedPlaceholder;

			_circularList = new CircularListWithShift<T>(items, _initialSelectedIndex);

			UpdatePlaceholders(MoveDirection.None);
		}

		/// <summary>
		/// The current item is the one at offset 0 from the list anchor.
		/// </summary>
		public T Current => _circularList[0];

		public bool CanMoveForward => !_scrolling;
		public bool CanMoveBackwards => !_scrolling;

		public async Task MoveForwardAnimated()
		{
			if (!CanMoveForward)
			{
				throw new InvalidOperationException("Can't move forward");
			}
			
			// Set before the first await, so a call made while the animations run hits the guard
			// and throws.
			_scrolling = true;

			var oldCurrent = Current;
			
			UpdatePlaceholders(MoveDirection.Forward);

			// The leaving center item, the item at offset 1 (the next current item) and the row
			// all animate together.
			await Task.WhenAll(
				_fromCenter(_circularList[0]),
				_toCenter(_circularList[1]),
				_forward());

			// The shift comes after the animations, so Current still returns the old item while
			// they run.
			_circularList.ShiftForward();

			UpdatePlaceholders(MoveDirection.None);

			await _center();

			CurrentChanged(oldCurrent, Current, MoveDirection.Forward);

			_scrolling = false;
		}

		public async Task MoveBackwardsAnimated()
		{
			if (!CanMoveBackwards)
			{
				throw new InvalidOperationException("Can't move backwards");
			}
			
			_scrolling = true;

			var oldCurrent = Current;
			
			UpdatePlaceholders(MoveDirection.Backward);

			// Mirrors the forward move, with the item at offset -1 moving to the center.
			await Task.WhenAll(
				_fromCenter(_circularList[0]),
				_toCenter(_circularList[-1]),
				_backward());

			_circularList.ShiftBackwards();

			UpdatePlaceholders(MoveDirection.None);

			await _center();

			CurrentChanged(oldCurrent, Current, MoveDirection.Backward);

			_scrolling = false;
		}

		/// <summary>
		/// Jumps without animation to the first matching item, searching forward from the current
		/// one; it throws if none matches and does not raise CurrentChanged.
		/// </summary>
		public void Select(Predicate<T> predicate)
		{
			_circularList.ShiftTo(predicate);
			UpdatePlaceholders(MoveDirection.None);
		}

		#region Internals

		/// <summary>
		/// Clears every placeholder, sets selection only at rest, then attaches items. Placeholder
		/// i holds the item at offset i - _selectedPlaceholder. With 5 placeholders and selected
		/// placeholder 2, indices 1 to 3 get offsets -1, 0 and 1 at rest. Forward also fills index
		/// 4 with offset 2, and Backward also fills index 0 with offset -2.
		/// </summary>
		private void UpdatePlaceholders(MoveDirection direction)
		{
			foreach (var placeholder in _placeholders)
			{
				placeholder.RemoveAllChildren();
			}

			var startIndex = 1;
			var endIndex = _placeholders.Length - 1;

			switch (direction)
			{
				case MoveDirection.Forward:
					endIndex = _placeholders.Length;
					break;
				case MoveDirection.Backward:
					startIndex = 0;
					break;
			}

			// Selection callbacks run for the item of every placeholder index, including the empty
			// edge ones, and only when direction is None, so the selected look changes after a
			// move's animation has ended.
			for (var i = 0; i < _placeholders.Length; i++)
			{
				var item = _circularList[i - _selectedPlaceholder];

				if (direction == MoveDirection.None)
				{
					if (i == _selectedPlaceholder)
					{
						_selected(item);
					}
					else
					{
						_notSelected(item);
					}
				}
			}

			for (var i = startIndex; i < endIndex; i++)
			{
				var item = _circularList[i - _selectedPlaceholder];
				_placeholders[i].AddChild(item);
			}
		}

		#endregion
	}

	/// <summary>
	/// Circular view of an array with a movable anchor; index 0 is the anchor item, and any int
	/// index wraps around the array length.
	/// </summary>
	internal class CircularListWithShift<T>
		where T : class
	{
		private readonly T[] _items;
		private int _anchor;

		public CircularListWithShift(T[] items, int initialAnchor)
		{
			_items = items;
			_anchor = initialAnchor;
		}
		
		/// <summary>
		/// For example, with 4 items and anchor 3, this[1] reads item 0 and this[-5] reads item 2.
		/// </summary>
		public T this[int i] => _items[Mod(_anchor + i, _items.Length)];

		#region Additional features

		public void ShiftForward()
		{
			Anchor++;
		}
		
		public void ShiftBackwards()
		{
			Anchor--;
		}

		public void ShiftTo(Predicate<T> predicate)
		{
			// Tests the starting item first. It throws once shifting brings the anchor back to its
			// starting value with no match.
			var thisAnchor = Anchor;
			
			while (!predicate(this[0]))
			{
				ShiftForward();

				if (Anchor == thisAnchor)
				{
					throw new InvalidOperationException("No element found that matches predicate");
				}
			}
		}

		#endregion

		#region Internals

		private int Anchor
		{
			get => _anchor;
			// The setter wraps every assigned value into 0 to length - 1.
			set => _anchor = Mod(value, _items.Length);
		}
		
		private static int Mod(int x, int m) {
			// C# % keeps the sign of the dividend, so adding m and taking % again maps negative
			// results into 0..m-1; for x = -1 and m = 4, this gives (-1 + 4) % 4 = 3.
			return (x % m + m) % m;
		}

		#endregion
	}
}
