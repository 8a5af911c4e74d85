using System;
using Evtero.Events;
using Evtero.Scene;

namespace Evtero.SceneV2.Widgets
{
    /// <summary>
    /// Event filter that splits a touch between scrolling and passing through to a contained
    /// listener. FilterEvent walks the scene object's drawables from last to first, sends the touch
    /// to each one, and stops once it is accepted. When the walk reaches the contained listener,
    /// the touch goes through the capture and scroll logic instead. A press arms capture and clears
    /// the scrolling flag. Moves beyond Threshold switch to scrolling, after which the contained
    /// listener gets cancels instead of the touch.
    /// </summary>
    public class ScrollEventFilter : IEventFilter
    {
        private readonly IEventListener _container;
        /// <summary>
        /// _isScrolling lasts from the first move past Threshold until the next press or up.
        /// _captured lasts from a press inside until up or leaving the area.
        /// </summary>
        private Boolean _isScrolling, _captured;

        public ScrollEventFilter (IEventListener container){
            _container = container;
        }

        /// <summary>
        /// Compared with the squared move distance. For example, 100 starts scrolling after more
        /// than 10 units of travel, and the default 0 starts it on any movement.
        /// </summary>
        public Single Threshold { get; set; }

        #region IEventFilter implementation

        public Boolean FilterEvent (IEventListener listener, Event e)
        {
            var so = listener as SceneObject;
            var ate = e as AbstractTouchEvent;
            if (so != null && ate != null) {
                var drawables = so.Components.Drawable;
                var count = drawables.Length;
                for (int i = count - 1; i >= 0; i--) {
                    if (!ReferenceEquals (drawables[i], _container)) {
                        ((SceneObject)drawables [i]).SendEvent (ate);
                    } else {
                        ProcessTouchEvent (ate, so);
					}
                    if (e.IsAccepted) {
                        break;
                    }
                }
                // Returns true for any touch event on a scene object, whether or not anything
                // accepted it, and false otherwise.
                return true;
            }
            return false;
        }

        private void ProcessTouchEvent (AbstractTouchEvent e, SceneObject so)
        {
            if (e is TouchEvent) {
                var te = e as TouchEvent;
                if (so.IsInPoint (te.Touch.Location)) {
                    Down (so, te);
                    _captured = true;
                }
            } else if (e is MoveEvent) {
                var move = e as MoveEvent;
                if (_captured) {
                    // Leaving the area while captured ends the gesture with a synthesized cancel
                    // built from the move's touch.
                    if (so.IsInPoint (move.MoveTouch.Location)) {
                        Move (so, move);
                    } else {
                        var cte = new CancelTouchEvent (move.Touch);
                        Up (so, cte);
                        _captured = false;
                    }
                }
            } else if (e is UpEvent) {
                var ue = e as UpEvent;
                // An up counts if it lands inside or follows a captured press; capture is cleared
                // either way.
                if (so.IsInPoint (ue.UpTouch.Location) || _captured) {
                    Up (so, ue);
                }
                _captured = false;
            } else {
                // Other touch kinds, such as long touches or cancels, go to both the contained
                // listener and the scene object unchanged.
                _container.SendEvent (e);
                so.DispatchEvent (e);
            }
        }

        private void Down (IEventListener listener, TouchEvent e)
        {
            _isScrolling = false;
            _container.SendEvent (e);
            listener.DispatchEvent (e);
            // Accepting the press stops FilterEvent from offering it to drawables earlier in the
            // list.
            e.Accept ();
        }

        private void Move (IEventListener listener, MoveEvent e)
        {
            var to = e.Touch.Location;
            var tn = e.MoveTouch.Location;
            // Offset between the touch's start location and its current location; its squared
            // length is tested against Threshold.
            var x = to.X - tn.X;
            var y = to.Y - tn.Y;
            _isScrolling |= (x * x + y * y) > Threshold;
            if (!_isScrolling) {
                _container.SendEvent (e);
            } else {
                // A cancel is sent to the contained listener on every move while scrolling, and
                // the scene object receives the move itself.
                _container.SendEvent(new CancelTouchEvent(e.Touch));
                listener.DispatchEvent (e);
            }
            e.Accept ();
        }

        private void Up (IEventListener listener, AbstractTouchEvent e)
        {
            // After a scroll the contained listener gets no up, so it sees the gesture end only
            // through the earlier cancel.
            if (!_isScrolling) {
                _container.SendEvent (e);
            }
            listener.DispatchEvent (e);
            _isScrolling = false;
            e.Accept ();
        }
        #endregion
    }
}
