/*
 * Event filter for touches. A touch inside one of the given scene objects or rectangles raises
 * TouchInsideAllowedAreas. Every other touch raises TouchOutsideAllowedAreas and, for the
 * exclusive states, is accepted and returns true. Events that are not touches return false at
 * once.
 */
namespace BRITEVEX.Shared {
	using Evtero;
	using Evtero.Events;
	using Evtero.Events.Filters;
	using Evtero.Scene;
	using SYDENOR.Common;
	using System;
	using System.Linq;
	using Logging;
	using XLog;

	public class RectangularTouchFilter : AbstractEventFilter {
		static readonly Logger Log = LogManager.Default.GetLogger("RectangularTouchFilter");

		/// <summary>
		/// Every member has the same value as AllowInside, so any named mode passes the mode check
		/// in FilterEvent.
		/// </summary>
		public enum Mode {
			AllowInside,
			Exclusive = AllowInside,
			IgnoreTouchesOutside = AllowInside,
			WithoutException = AllowInside,
			HandleInside = AllowInside,
			IgnoreOtherTouches = AllowInside,
			AllowSelected = AllowInside
		}

		readonly Mode _mode;
		readonly string _name;
		readonly ExclusivityState _exclusive;
		readonly SceneObject[] _objects;
		readonly Rectangle[] _areas = new Rectangle[0];

		public RectangularTouchFilter(Mode mode, string name, ExclusivityState exclusive, params SceneObject[] objects) {
			_mode = mode;
			_name = name;
			_exclusive = exclusive;
			_objects = objects;
		}

		public RectangularTouchFilter(Mode mode, params SceneObject[] objects)
			: this(mode, null, ExclusivityState.Exclusive, objects) {
		}

		/// <summary>
		/// The chained call passes no objects, so _objects becomes an empty array and only these
		/// rectangles count. The other constructors leave _areas empty.
		/// </summary>
		public RectangularTouchFilter(params Rectangle[] areas)
			: this(Mode.AllowInside, null, ExclusivityState.Exclusive) {
			_areas = areas;
		}

		/// <summary>
		/// Both events start with empty handlers, so they can be raised without a null check.
		/// </summary>
		public event Action TouchOutsideAllowedAreas = () => { };
		public event Action<Event> TouchInsideAllowedAreas = _ => { };

		public override bool FilterEvent(IEventListener listener, Event e) {
			var touchEvent = e as TouchEvent;
			if (touchEvent == null)
				return false;

			var location = touchEvent.Touch.Location;
			if (_mode == Mode.AllowInside && (_objects.Any(o => o != null && o.IsInPoint(location)) || _areas.Any(a => a.Contains(location)))) {
				TouchInsideAllowedAreas(e);
				// If a TouchInsideAllowedAreas handler accepts the event, this returns true;
				// otherwise the touch passes through.
				return e.IsAccepted;
			}

			Log.Debug(LogCategory.UiEngine, string.Format("TouchOutsideAllowedAreas invoked in {0}", _name));
			TouchOutsideAllowedAreas();
			switch (_exclusive) {
				case ExclusivityState.Exclusive:
				case ExclusivityState.ExclusiveOutsideOnly:
				case ExclusivityState.ExclusiveEverywhere:
					e.Accept();
					return true;
				default:
					return false;
			}
		}

	}
}
