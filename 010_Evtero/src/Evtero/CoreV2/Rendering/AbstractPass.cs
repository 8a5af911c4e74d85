/*
 * Base for a render pass with an Active flag and a PassOrder. Each setter raises its event only
 * when the value actually changes, so setting the same value twice notifies once.
 */
using System;

namespace Evtero
{
	public abstract class AbstractPass
	{
		private bool _active = true;
		private int _passOrder;

		public event Action ActiveChanged;

		public event Action OrderChanged;

		public bool Active
		{
			get { return _active; }
			set
			{
				if (_active == value)
					return;
				_active = value;
				if (ActiveChanged != null)
					ActiveChanged();
			}
		}

		public int PassOrder
		{
			get { return _passOrder; }
			set
			{
				if (_passOrder == value)
					return;
				_passOrder = value;
				if (OrderChanged != null)
					OrderChanged();
			}
		}

		public abstract void Do(GameTime time);
	}
}
