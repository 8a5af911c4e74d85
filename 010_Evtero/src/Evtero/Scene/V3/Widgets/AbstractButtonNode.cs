/*
 * Base for buttons that raise Clicked when a touch is released inside the touchable area while the
 * node holds the capture. The base touch handling runs first; only after it has run is the click
 * reported through the overridable OnClicked.
 */
using System;
using Evtero.Events;

namespace Evtero.Scene.V3.Widgets
{
    public abstract class AbstractButtonNode : WidgetNode
    {
        public event Action Clicked;

        protected AbstractButtonNode(Game game) : base(game)
        {
        }

        protected AbstractButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            var up = e as UpEvent;
            // Capture is read before base.OnTouch runs, so the click is decided from the state in
            // which the up event arrived.
            bool click = up != null && IsCaptured && IsInPoint(up.UpTouch.Location, TouchableArea);
            base.OnTouch(e);
            if (click)
                OnClicked();
        }

        protected virtual void OnClicked()
        {
            Clicked?.Invoke();
        }
    }
}
