using System;
using Evtero.Events;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// A control that takes touches: a touch pressed inside its touchable area is captured until it is released or
    /// cancelled (a plain widget is Checked meanwhile), and every touch event it takes is raised in TouchEvent.
    /// Disabled, hidden or inactive widgets take no touches. StateChanged gets the state flags (1 = checked, 2 = hover) on each change.
    /// </summary>
    public class WidgetNode : ControlNode
    {
        private Rectangle _touchableArea;
        private bool _touchableAreaSet;
        private bool _acceptAllTouchEvents;
        private bool _capture;
        private bool _checked;
        private bool _hover;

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

        /// <summary>The area (in the node's space) that takes touches; until set, the BoundingRect.</summary>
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

        /// <summary>Whether touches taken by the widget stop there (are not offered to nodes below).</summary>
        public bool AcceptTouch { get; set; } = true;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                StateChanged?.Invoke(States);
            }
        }

        /// <summary>Whether a pointer is over the widget (set by the HoverEvents that reach it; flag 2 of StateChanged).</summary>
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
            get { return Disabled ? WidgetState.Disabled : Checked ? WidgetState.Down : WidgetState.Up; }
        }

        /// <summary>Makes the widget take every touch that reaches it, inside its area or not.</summary>
        public void AcceptAllTouchEvent()
        {
            _acceptAllTouchEvents = true;
        }

        /// <summary>The widget holds the current touch (AbstractTouchEvent.Capture) until it is up or cancelled.</summary>
        internal void CaptureTouch()
        {
            _capture = true;
        }

        public override void DispatchEvent(Event e)
        {
            EventOccured?.Invoke(this, e);

            var hoverEvent = e as HoverEvent;
            if (hoverEvent != null)
                Hover = hoverEvent.Hover && !Disabled;

            var touchEvent = e as AbstractTouchEvent;
            if (touchEvent == null)
                return;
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

            if (_capture || inside || _acceptAllTouchEvents)
            {
                OnTouch(touchEvent);
                if (AcceptTouch || _acceptAllTouchEvents)
                    e.Accept();
            }

            if (_capture && (touchEvent is UpEvent || touchEvent is CancelTouchEvent))
            {
                _capture = false;
                OnRelease();
            }
        }

        /// <summary>A touch went down inside the widget: a plain widget or button is checked while pressed.</summary>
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

        /// <summary>True while a touch pressed on this widget has not yet been released.</summary>
        protected bool IsCaptured
        {
            get { return _capture; }
        }

        private static bool IsPress(AbstractTouchEvent e)
        {
            return e is Evtero.Events.TouchEvent;
        }
    }
}
