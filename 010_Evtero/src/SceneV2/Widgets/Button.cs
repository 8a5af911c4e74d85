/*
 * Push button on top of AbstractButton. OnTouch sets Down to track whether a captured touch is
 * pressed and inside the widget. It raises a click on release only if Down is still true. Its
 * property map is built once per type and shared.
 */
using Evtero.SceneV2.Actions;
using Evtero.Scene;
using Evtero.Events;
using Evtero.Actions;

namespace Evtero.SceneV2.Widgets
{
	public class Button : AbstractButton
	{
        static PropertyMap propertyMap = CreatePropertyMap<Button> ();
        protected override PropertyMap GetPropertyMap ()
        {
            return propertyMap;
        }

        public Button(){}
		public Button(Game game, Evtero.Content.IContentManager contentManager):base (game, contentManager){}
		public Button(Game game):this (game, null){}

        protected override void OnTouch (AbstractTouchEvent e)
        {
            var touchEvent = e as TouchEvent;
            if (touchEvent != null) {
                Down = true;
            } else if (e is CancelTouchEvent) {
                Down = false;
            } else if (e is MoveEvent) {
                var moveEvent = e as MoveEvent;
                // Dragging out clears Down and dragging back in sets it again, so the press can be
                // recovered before release.
                Down = IsInPoint (moveEvent.MoveTouch.Location);
            } else if (e is UpEvent && Down) {
                Down = false;
                DoClick ();
            }

            base.OnTouch (e);
        }
	}
}
