/*
 * Single-line text edit widget. Releasing a touch inside its area shows the platform soft keyboard
 * with the chosen input type. Key events are taken out of normal dispatch and applied to the
 * subclass's TextEditLineRenderer. Only key-up events act: backspace deletes, Enter or Back hides
 * the keyboard, and any other key with a nonzero symbol is appended if Accepts allows it. Setting
 * BoundingRect also resizes the renderer to match.
 */
using Evtero.Events;
using Evtero.Input;
using Evtero.Renderers;

namespace Evtero.Scene.V3.Widgets
{
    public abstract class AbstractTextEditNode : WidgetNode
    {
        protected AbstractTextEditNode(Game game) : base(game)
        {
        }

        public abstract TextEditLineRenderer TextLineRenderer { get; }

        public SoftInputType SoftInputType { get; set; }

        public override Rectangle BoundingRect
        {
            get { return base.BoundingRect; }
            set
            {
                base.BoundingRect = value;
                TextLineRenderer.Size = value.Size;
            }
        }

        public override void DispatchEvent(Event e)
        {
            // Key events go only to OnKey and do not reach base dispatch.
            var keyEvent = e as KeyEvent;
            if (keyEvent != null)
            {
                OnKey(keyEvent);
                return;
            }
            base.DispatchEvent(e);
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            var up = e as UpEvent;
            if (up != null && IsInPoint(up.UpTouch.Location, TouchableArea))
            {
                Game.Platform.SoftInput.Show(this, SoftInputType);
                // The touch is accepted before the base handler sees it.
                e.Accept();
            }
            base.OnTouch(e);
        }

        protected virtual void OnKey(KeyEvent keyEvent)
        {
            if (keyEvent.State != KeyState.Up)
                return;
            switch (keyEvent.KeyCode)
            {
                case Keys.BackSpace:
                    TextLineRenderer.Backspace();
                    break;
                case Keys.Enter:
                case Keys.Back:
                    Game.Platform.SoftInput.Hide();
                    break;
                default:
                    if (keyEvent.KeySymbol != 0 && Accepts(keyEvent.KeySymbol))
                        TextLineRenderer.Append(keyEvent.KeySymbol);
                    break;
            }
            // Every key-up event is accepted, including characters Accepts rejected; key-down
            // events return earlier without being accepted.
            keyEvent.Accept();
        }

        protected virtual bool Accepts(char symbol)
        {
            // NumberInput admits only characters for which char.IsDigit is true, which includes
            // Unicode decimal digits beyond 0 to 9.
            return SoftInputType != SoftInputType.NumberInput || char.IsDigit(symbol);
        }
    }
}
