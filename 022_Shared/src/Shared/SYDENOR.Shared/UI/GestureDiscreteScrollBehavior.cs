/*
 * Turns swipe gestures on one or more widgets into discrete scroll events. The constructor
 * subscribes one handler to every widget's TouchEvent. The handler keeps only swipes along the
 * chosen axis and raises NegativeScroll or PositiveScroll. Dispose removes the handler from the
 * same widgets.
 */
using System;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.UI
{
    public class GestureDiscreteScrollBehavior : IDisposable
    {
        public enum Direction
        {
            Horizontal,
            Vertical,
        }

        /// <summary>
        /// Empty default handlers let the events be raised without null checks.
        /// </summary>
        public event Action PositiveScroll = () => { };
        public event Action NegativeScroll = () => { };

        private readonly WidgetNode[] _controls;
        private readonly Direction _direction;

        public GestureDiscreteScrollBehavior(Direction direction, params WidgetNode[] controls)
        {
            _controls = controls;
            _direction = direction;
            foreach (var widgetNode in _controls)
            {
                widgetNode.TouchEvent += OnTouchEvent;
            }
        }

        private void OnTouchEvent(WidgetNode widget, AbstractTouchEvent touchEvent)
        {
            // Touch events other than swipes are ignored.
            var swipeEvent = touchEvent as SwipeEvent;
            if (swipeEvent != null)
            {
                // Horizontal maps Left to negative and Right to positive; Vertical maps Up to
                // negative and Down to positive. Swipes along the other axis raise nothing.
                switch (_direction)
                {
                    case Direction.Horizontal:
                    {
                        switch (swipeEvent.Direction)
                        {
                            case SwipeDirection.Left:
                                NegativeScroll();
                                break;
                            case SwipeDirection.Right:
                                PositiveScroll();
                                break;
                        }
                        break;
                    }
                    case Direction.Vertical:
                    {
                        switch (swipeEvent.Direction)
                        {
                            case SwipeDirection.Up:
                                NegativeScroll();
                                break;
                            case SwipeDirection.Down:
                                PositiveScroll();
                                break;
                        }
                        break;
                    }
                }
            }
        }

        public void Dispose()
        {
            foreach (var widgetNode in _controls)
            {
                widgetNode.TouchEvent -= OnTouchEvent;
            }
        }
    }
}
