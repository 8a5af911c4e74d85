using System;
using Evtero.Events;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A widget whose Clicked fires when a touch pressed inside it is released inside it.</summary>
    public class ButtonNode : WidgetNode
    {
        public event Action Clicked;

        public ButtonNode(Game game) : base(game)
        {
        }

        public ButtonNode(Game game, int capacity) : base(game, capacity)
        {
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            var up = e as UpEvent;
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
