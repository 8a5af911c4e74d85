/*
 * Base touch source: subclasses report raw events through OnDown, OnMove and OnUp. The panel pairs
 * each move and up with its down touch by id before raising events.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Input
{
	public abstract class TouchPanel : IDisposable
	{
		private readonly Dictionary<int, Touch> _begins = new Dictionary<int, Touch>();

		protected TouchPanel()
		{
			IsEnabled = true;
			IsPointerEnabled = true;
		}

		public event Action<Touch> Down;

		public event Action<Touch, Touch> Move;

		public event Action<Touch, Touch> Up;

		public bool IsEnabled { get; set; }

		public bool IsPointerEnabled { get; set; }

		protected void OnDown(Touch touch)
		{
			if (!Accepts(touch))
				return;

			// A repeated down with the same id replaces the earlier begin touch.
			_begins[touch.Id] = touch;
			if (Down != null)
				Down(touch);
		}

		protected void OnMove(Touch touch)
		{
			Touch begin;
			if (!Accepts(touch) || !_begins.TryGetValue(touch.Id, out begin))
				return;

			if (Move != null)
				Move(begin, touch);
		}

		protected void OnUp(Touch touch)
		{
			Touch begin;
			if (!_begins.TryGetValue(touch.Id, out begin))
				return;

			// The entry is removed even if the touch is not accepted, so disabling input mid-touch
			// leaves no stale begin.
			_begins.Remove(touch.Id);
			if (Accepts(touch) && Up != null)
				Up(begin, touch);
		}

		/// <summary>
		/// Non-primary touches pass only while IsPointerEnabled is set.
		/// </summary>
		private bool Accepts(Touch touch)
		{
			return IsEnabled && (touch.IsPrimary || IsPointerEnabled);
		}

		public virtual void Dispose()
		{
			_begins.Clear();
			Down = null;
			Move = null;
			Up = null;
		}
	}
}
