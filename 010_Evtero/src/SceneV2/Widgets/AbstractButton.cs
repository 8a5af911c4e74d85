/*
 * Shared press-tracking for clickable widgets. DispatchEvent decides which touch events reach a
 * subclass's OnTouch by keeping a private capture flag. Subclasses react in OnTouch by setting
 * Down and calling DoClick, which raise StateChanged and Clicked. Setting Active to false drops
 * capture and releases Down.
 */
using System;
using Evtero.Scene;
using Evtero.Events;
using Evtero.SceneV2.Actions;
using Evtero.Actions;

namespace Evtero.SceneV2.Widgets
{
	public abstract class AbstractButton : SceneObject
	{
        private bool down;
        /// <summary>
        /// True from a press inside the widget until up, cancel, or leaving the widget in
        /// LostWhenOutSide mode.
        /// </summary>
        private bool capture;
        private bool active = true;

        public ButtonMode Mode {
            get;
            set;
        }

        public event Action Clicked;
        public event Action<Boolean> StateChanged;

        public Boolean Down { 
            get{
                return down;
            }
            set{
                // StateChanged fires only on a real change, so setting Down to its current value
                // raises nothing.
                if (down != value) {
                    down = value;
                    DoStateChanged (down);
                }
            }
        }
		
        public bool Active {
            get {
                return active;
            }
            set {
                active = value;
                // Disabling also sets Down to false, which raises StateChanged(false) if the
                // button was pressed.
                if (!active) {
                    capture = false;
                    Down = false;
                }
            }
        }
		
		protected override void RegisterProperties(PropertyMap map){
			// The getter reads the field directly; the setter goes through Down, so loading a
			// property value can raise StateChanged.
			map.Register<AbstractButton, Boolean> ("Down", (o, v) => o.Down = v, o => o.down, false);
			
			base.RegisterProperties (map);
		}
		
		public AbstractButton(){}
		public AbstractButton(Game game, Evtero.Content.IContentManager contentManager):base (game, contentManager){
			down = false;
			IsTouchable = true;
        }

        public void DoStateChanged(Boolean state)
        {
            if (StateChanged != null) {
                StateChanged (state);
            }
        }

        public void DoClick()
        {
            if (Clicked != null) {
                Clicked();
            }
        }

        /// <summary>
        /// Touch events are handled only when the widget is touchable and active. Other events are
        /// dropped and not passed to the base class.
        /// </summary>
        public override void DispatchEvent (Evtero.Events.Event e)
        {
            if (IsTouchable && active) {
                AbstractTouchEvent touchEvent = e as AbstractTouchEvent;
                if (touchEvent != null) {
                    if (touchEvent is TouchEvent
                        || touchEvent is LongTouchEvent)
                    {
                        // Capture starts only with a press or long press inside the widget; a move
                        // or up that begins elsewhere is ignored.
                        if (IsInPoint(touchEvent.Touch.Location))
                        {
                            capture = true;
                        }
                    }
                    if (capture) {
                        OnTouch(touchEvent);
                        // The move that leaves the widget is still delivered to OnTouch before
                        // capture ends.
                        if (this.Mode == ButtonMode.LostWhenOutSide) {
                            MoveEvent move = touchEvent as MoveEvent;
                            if (move != null && !this.IsInPoint(move.MoveTouch.Location)) {
                                capture = false;
                            }
                        }
                        // Up and cancel reach OnTouch first and then end capture, so the next
                        // gesture must start with a new press.
                        if (touchEvent is UpEvent
                            || touchEvent is CancelTouchEvent)
                        {
                            capture = false;
                        }
                    }
                }
            }
        }
	}
}
