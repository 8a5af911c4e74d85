/*
 * Turns raw touches and recognized gestures into game events in a chosen coordinate system. The
 * constructor wires the tap, long-tap and swipe events, and setting TouchPanel moves the down,
 * move and up subscriptions to the new panel. Every event passes its touches through ToGame and
 * goes out through Translated.
 */
using System;
using System.Threading;
using Evtero.Events;
using Evtero.Graphics;

namespace Evtero.Input
{
	public class GesturesTranslator
	{
		private readonly IGraphicsAdapter _adapter;
		private TouchPanel _touchPanel;

		public GesturesTranslator(IGraphicsAdapter adapter, SynchronizationContext context)
		{
			_adapter = adapter;
			GesturesGroup = new GesturesGroup(context);
			GesturesGroup.Tap.Listener.Tap += touch => Raise(new TapEvent(ToGame(touch)));
			GesturesGroup.LongTap.Listener.LongTap += touch => Raise(new LongTouchEvent(ToGame(touch)));
			GesturesGroup.Swipe.Listener.Swipe += (touch, direction) => Raise(new SwipeEvent(ToGame(touch), direction));
		}

		public event Action<Event> Translated;

		public GesturesGroup GesturesGroup { get; private set; }

		public Rectangle CoordinateSystem { get; set; }

		public TouchPanel TouchPanel
		{
			get { return _touchPanel; }
			set
			{
				// Detaching from the old panel first stops it from raising events here after it is
				// replaced; assigning null just detaches.
				if (_touchPanel != null)
				{
					_touchPanel.Down -= OnDown;
					_touchPanel.Move -= OnMove;
					_touchPanel.Up -= OnUp;
				}
				_touchPanel = value;
				if (_touchPanel != null)
				{
					_touchPanel.Down += OnDown;
					_touchPanel.Move += OnMove;
					_touchPanel.Up += OnUp;
				}
				GesturesGroup.TouchPanel = value;
			}
		}

		private void OnDown(Touch touch)
		{
			Raise(new TouchEvent(ToGame(touch)));
		}

		private void OnMove(Touch begin, Touch move)
		{
			Raise(new MoveEvent(ToGame(begin), ToGame(move)));
		}

		private void OnUp(Touch begin, Touch up)
		{
			Raise(new UpEvent(ToGame(begin), ToGame(up)));
		}

		private void Raise(Event e)
		{
			if (Translated != null)
				Translated(e);
		}

		/// <summary>
		/// Maps screen pixels linearly into CoordinateSystem, truncating toward zero, and the long
		/// product keeps large coordinates from overflowing. Example: a screen width of 1080, a
		/// system X of 0 and width of 720, and a touch X of 540 give 360. A zero size on either
		/// side returns the touch unchanged.
		/// </summary>
		public Touch ToGame(Touch touch)
		{
			Rectangle cs = CoordinateSystem;
			Size screen = _adapter == null ? new Size() : _adapter.ScreenSize;
			if (cs.Width == 0 || cs.Height == 0 || screen.Width == 0 || screen.Height == 0)
				return touch;

			var location = new Point(
				cs.X + (int)((long)touch.Location.X * cs.Width / screen.Width),
				cs.Y + (int)((long)touch.Location.Y * cs.Height / screen.Height));
			return new Touch(touch.DeviceType, touch.IsPrimary, touch.Id, location, touch.Time);
		}
	}
}
