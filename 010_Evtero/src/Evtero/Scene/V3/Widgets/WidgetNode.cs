/*
 * Base widget that turns raw touch events into press, capture and release behaviour and tracks
 * checked and hover state. DispatchEvent raises EventOccured for every event and updates Hover
 * from hover events. For touch events, a press (TouchEvent) inside TouchableArea captures the
 * widget and calls OnPress. While the widget is captured, the touch is inside, or accept-all is
 * on, the event goes to OnTouch and may be accepted. An up or cancel then ends the capture and
 * calls OnRelease. By default OnPress and OnRelease set and clear Checked, and each real change of
 * Checked or Hover raises StateChanged with a bit mask.
 */
using System;
using Evtero.Events;

namespace Evtero.Scene.V3.Widgets
{
    public class WidgetNode : ControlNode
    {
        private Rectangle _touchableArea;
        /// <summary>
        /// Needed because a Rectangle value cannot mark itself unset. Until a value is assigned,
        /// the touch area follows BoundingRect as it changes.
        /// </summary>
        private bool _touchableAreaSet;
        private bool _acceptAllTouchEvents;
        private bool _capture;
        private bool _checked;
        private bool _hover;

        /// <summary>
        /// These bits are combined in States. For example, checked and hovered gives 1 | 2 = 3.
        /// </summary>
        private const int CheckedState = 1;
        private const int HoverState = 2;

        public event Action<WidgetNode, AbstractTouchEvent> TouchEvent;
        public event Action<WidgetNode, Event> EventOccured;
        public event Action<int> StateChanged;

        public WidgetNode(Game game) : base(game)
        {
        }

        public WidgetNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public Rectangle TouchableArea
        {
            get { return _touchableAreaSet ? _touchableArea : BoundingRect; }
            set
            {
                _touchableArea = value;
                _touchableAreaSet = true;
            }
        }

        public bool Disabled { get; set; }

        public bool AcceptTouch { get; set; } = true;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Assigning the same value returns early, so StateChanged fires only on an actual
                // change.
                if (_checked == value)
                    return;
                _checked = value;
                StateChanged?.Invoke(States);
            }
        }

        public bool Hover
        {
            get { return _hover; }
            set
            {
                if (_hover == value)
                    return;
                _hover = value;
                StateChanged?.Invoke(States);
            }
        }

        private int States
        {
            get { return (_checked ? CheckedState : 0) | (_hover ? HoverState : 0); }
        }

        public WidgetState WidgetState
        {
            // Disabled outranks Checked, and Hover never affects WidgetState.
            get { return Disabled ? WidgetState.Disabled : Checked ? WidgetState.Down : WidgetState.Up; }
        }

        public void AcceptAllTouchEvent()
        {
            _acceptAllTouchEvents = true;
        }

        /// <summary>
        /// Sets capture without calling OnPress, so Checked is unchanged. The later up or cancel
        /// still calls OnRelease.
        /// </summary>
        internal void CaptureTouch()
        {
            _capture = true;
        }

        public override void DispatchEvent(Event e)
        {
            EventOccured?.Invoke(this, e);

            var hoverEvent = e as HoverEvent;
            // Hover is forced false while the widget is disabled.
            if (hoverEvent != null)
                Hover = hoverEvent.Hover && !Disabled;

            var touchEvent = e as AbstractTouchEvent;
            if (touchEvent == null)
                return;
            // A disabled widget ends any capture with a single OnRelease and skips OnTouch and
            // Accept.
            if (Disabled)
            {
                if (_capture)
                {
                    _capture = false;
                    OnRelease();
                }
                return;
            }

            bool inside = IsInPoint(touchEvent.Touch.Location, TouchableArea);
            if (IsPress(touchEvent) && inside)
            {
                _capture = true;
                OnPress();
            }

            // Once captured, moves and the final up are still delivered even when the touch leaves
            // the area.
            if (_capture || inside || _acceptAllTouchEvents)
            {
                OnTouch(touchEvent);
                // With AcceptTouch false, OnTouch still runs but the event stays unaccepted,
                // unless accept-all mode is on.
                if (AcceptTouch || _acceptAllTouchEvents)
                    e.Accept();
            }

            // Release runs after OnTouch, so OnTouch sees the up or cancel while IsCaptured is
            // still true.
            if (_capture && (touchEvent is UpEvent || touchEvent is CancelTouchEvent))
            {
                _capture = false;
                OnRelease();
            }
        }

        protected virtual void OnPress()
        {
            Checked = true;
        }

        protected virtual void OnRelease()
        {
            Checked = false;
        }

        protected virtual void OnTouch(AbstractTouchEvent e)
        {
            TouchEvent?.Invoke(this, e);
        }

        protected bool IsCaptured
        {
            get { return _capture; }
        }

        private static bool IsPress(AbstractTouchEvent e)
        {
            // Only the TouchEvent type counts as a press that can start a capture.
            return e is Evtero.Events.TouchEvent;
        }
    }
}
