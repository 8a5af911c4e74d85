/*
 * A touchable text field that keeps its text in a StringBuilder. A touch released inside it asks
 * the platform to show the soft keyboard. Key-up events then edit the text: Backspace deletes the
 * last character and Enter hides the keyboard. Fonts and sprite sheets named by FontName and
 * SpriteName are loaded with the graphics content, and drawing is handed to the assigned Style
 * through a reused StyleOptionTextEdit.
 */
using System.Text;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Scene.Widgets.Styles;
using Evtero.Content;

namespace Evtero.Scene.Widgets
{
    public class TextEdit : Widget
    {
        private StringBuilder stringBuilder;

        private StyleOptionTextEdit styleOption;

        public TextEdit(
            Game game, 
            IContentManager contentManager)
            : base(game, contentManager)
        {
            this.IsTouchable = true;
            this.stringBuilder = new StringBuilder();
            this.styleOption = new StyleOptionTextEdit();
        }

        /// <summary>
        /// Exposes the live builder, so edits made through it change Text directly.
        /// </summary>
        public StringBuilder StringBuilder
        {
            get
            {
                return this.stringBuilder;
            }
        }

        public string FontName { get; set; }

        public string SpriteName { get; set; }

        public AbstractGlyphMap GlyphMap { get; set; }

        public SpriteFrameSheet SpriteFrameSheet { get; set; }

        public string Text
        {
            get
            {
                return this.stringBuilder.ToString();
            }

            set
            {
                // Clear then Insert replaces the whole text rather than adding to it.
                this.stringBuilder.Clear();
                this.stringBuilder.Insert(0, value);
            }
        }

        public override void DispatchEvent(Event e)
        {
            // Key events go only to OnKey and never reach the base dispatcher.
            if (e is KeyEvent)
            {
                this.OnKey(e as KeyEvent);
            }
            else
            {
                base.DispatchEvent(e);
            }
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            if (this.Enable && e is UpEvent)
            {
                UpEvent upEvent = e as UpEvent;
                // Only a release inside the widget opens the keyboard and accepts the event; the
                // base handler runs in every case.
                if (this.IsInPoint(upEvent.UpTouch.Location))
                {
                    Game.Platform.InputManager.ShowSoftInput(this);
                    e.Accept();
                }
            }
            base.OnTouch(e);
        }

        protected void OnKey(KeyEvent keyEvent)
        {
            // Key-down events are ignored and left unaccepted, while every key-up is accepted,
            // even when it changes nothing.
            if (keyEvent.State == KeyState.Up)
            {
                switch (keyEvent.KeyCode)
                {
                    case Keys.BackSpace:
                        if (this.stringBuilder.Length > 0)
                        {
                            // Removes the last character: "abc" becomes "ab", and an empty text
                            // stays empty.
                            this.stringBuilder.Remove(this.stringBuilder.Length - 1, 1);
                        }
                        break;
                    case Keys.Enter:
                         Game.Platform.InputManager.HideSoftInput();
                        break;
                    default:
                        // Keys whose symbol is zero add nothing to the text.
                        if (keyEvent.KeySymbol != 0)
                        {
                            this.stringBuilder.Append(keyEvent.KeySymbol);
                        }
                        break;
                }
                keyEvent.Accept();
            }
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();

            // Assets load only when named; otherwise GlyphMap and SpriteFrameSheet keep any values
            // set directly.
            if (!string.IsNullOrEmpty(this.FontName))
            {
                GlyphMap = ContentManager.Load<GlyphMap>(this.FontName);
            }

            if (!string.IsNullOrEmpty(this.SpriteName))
            {
                SpriteFrameSheet = ContentManager.Load<SpriteFrameSheet>(this.SpriteName);
            }
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool handled = false;

            if (this.Style != null)
            {
                // The option is refreshed on every draw, so the style sees the current text and
                // enabled flag.
                this.styleOption.InitFrom(this);
                handled |= this.Style.Draw(this.Model, this.styleOption, manager);
            }

            return handled;
        }
    }
}
