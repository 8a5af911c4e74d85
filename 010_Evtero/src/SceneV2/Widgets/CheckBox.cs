/*
 * Toggle widget on top of AbstractButton. A release inside the widget flips Down and raises a
 * click, while presses and moves do not change the state.
 */
using Evtero.Events;
using Evtero.Scene;

namespace Evtero.SceneV2.Widgets
{
    public class CheckBox : AbstractButton
    {
        static PropertyMap propertyMap = CreatePropertyMap<CheckBox> ();
        protected override PropertyMap GetPropertyMap ()
        {
            return propertyMap;
        }

        public CheckBox(){}
        public CheckBox(Game game, Evtero.Content.IContentManager contentManager)
            :base (game, contentManager){
        }

        protected override void OnTouch (AbstractTouchEvent e)
        {
            UpEvent upEvent = e as UpEvent;
            // The up must also be inside the widget; captured touches released outside do not
            // toggle.
            if (upEvent != null && IsInPoint (upEvent.UpTouch.Location)) {
                Down = !Down;
                DoClick ();
            }

            base.OnTouch (e);
        }
    }
}
