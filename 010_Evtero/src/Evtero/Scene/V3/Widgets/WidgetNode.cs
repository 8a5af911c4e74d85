using System;
using Evtero.Events;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// A control that takes touches: a touch pressed inside its touchable area is captured, the widget is
    /// Checked (pressed) until the touch is released or cancelled, and every touch event it takes is raised in TouchEvent.
    /// Disabled, hidden or inactive widgets take no touches.
    /// </summary>
    public class WidgetNode : ControlNode
    {
        private Rectangle _touchableArea;
        private bool _touchableAreaSet;
        private bool _acceptAllTouchEvents;
        private bool _capture;

        public event Action<WidgetNode, AbstractTouchEvent> TouchEvent;
        public event Action<WidgetNode, Event> EventOccured;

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

        /// <summary>Pressed: true from a touch down inside until it is released.</summary>
        public bool Checked { get; set; }

        public WidgetState WidgetState
        {
            get { return Disabled ? WidgetState.Disabled : Checked ? WidgetState.Down : WidgetState.Up; }
        }

        /// <summary>Makes the widget take every touch that reaches it, inside its area or not.</summary>
        public void AcceptAllTouchEvent()
        {
            _acceptAllTouchEvents = true;
        }

        public override void DispatchEvent(Event e)
        {
            EventOccured?.Invoke(this, e);

            var touchEvent = e as AbstractTouchEvent;
            if (touchEvent == null)
                return;
            if (Disabled)
            {
                _capture = false;
                Checked = false;
                return;
            }

            bool inside = IsInPoint(touchEvent.Touch.Location, TouchableArea);
            if (IsPress(touchEvent) && inside)
            {
                _capture = true;
                Checked = true;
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
                Checked = false;
            }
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
