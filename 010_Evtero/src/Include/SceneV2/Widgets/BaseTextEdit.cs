/*
 * Turns touch and key input into text editing on top of a text label. Touch-up inside the widget
 * opens the soft keyboard and loads the current Text into a private StringBuilder. Each key
 * release then edits that buffer and writes it back to Text. OnTextChanged trims text to MaxLength
 * and reloads the buffer, so the buffer stays in step with Text however Text was changed.
 */
using System;
using Evtero.Graphics;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using System.Text;

namespace Evtero.SceneV2.Widgets
{
    public abstract class BaseTextEdit : BaseTextLabel
    {
        /// <summary>
        /// Working copy of the text that key presses edit; it is reloaded from Text on touch-up
        /// inside the widget and after every text change.
        /// </summary>
        private readonly StringBuilder _stringBuilder;
        public int MaxLength { get; set; }
        
        protected override void RegisterProperties (PropertyMap map)
        {
			// Registered default is 0, which OnKey and OnTextChanged treat as no length limit.
			map.Register<BaseTextEdit, Int32>("MaxTextLength", (o, v) => o.MaxLength = v, o => o.MaxLength, 0);
            base.RegisterProperties (map);
        }
        
        protected BaseTextEdit () {}
        protected BaseTextEdit (Game game, Evtero.Content.IContentManager contentManager)
            : base (game, contentManager)
        {
            IsTouchable = true;
            _stringBuilder = new StringBuilder ();
        }

        /// <summary>
        /// Key events go to OnKey and are not passed on to the base class. An UpEvent hides the
        /// soft keyboard before the base class handles it.
        /// </summary>
        public override void DispatchEvent (Event e)
        {
            var keyEvent = e as KeyEvent;
            if (keyEvent != null) {
                OnKey (keyEvent);
                return;
            } else if (e is UpEvent) {
                Game.Platform.InputManager.HideSoftInput();
            }
            base.DispatchEvent (e);
        }

        protected override void OnTouch (AbstractTouchEvent e)
        {
            if (e is UpEvent) {
                var upEvent = e as UpEvent;
                // Only a release inside the widget opens the keyboard and resets the buffer to the
                // shown Text, so editing starts from the current value.
                if (IsInPoint (upEvent.UpTouch.Location)) {
                    Game.Platform.InputManager.ShowSoftInput(this);
                    _stringBuilder.Clear();
                    _stringBuilder.Append(Text);
                    e.Accept();
                }
            }    
            base.OnTouch (e);
        }

        protected void OnKey (KeyEvent keyEvent)
        {
            // Only key releases are handled; presses are left unaccepted.
            if (keyEvent.State == KeyState.Up) {
                switch (keyEvent.KeyCode) {
                case Keys.BackSpace:
                    if (_stringBuilder.Length > 0) {
                        _stringBuilder.Remove (_stringBuilder.Length - 1, 1);
                    }
                    break;

                case Keys.Enter:
                case Keys.Back:
                    Game.Platform.InputManager.HideSoftInput();
                    break;

                default:
                    // Keys whose symbol is zero add nothing. With MaxLength 3 and buffer "abc", a
                    // further symbol is dropped.
                    if (keyEvent.KeySymbol != 0) {
                        if (MaxLength == 0 || _stringBuilder.Length < MaxLength) {
                            _stringBuilder.Append (keyEvent.KeySymbol);
                        }
                    }
                    break;
                }
                // Text is written back and the event accepted on every key release, including
                // Enter, Back and non-printing keys.
                Text = _stringBuilder.ToString ();
                keyEvent.Accept ();
            }
        }

        protected override void OnTextChanged (String oldText, String text)
        {
            // For example, MaxLength 5 and text "abcdefg" pass "abcde" to the base class;
            // MaxLength 0 or null text leaves the text untouched.
            if (this.MaxLength > 0 && text != null && text.Length > this.MaxLength) {
                text = text.Substring (0, MaxLength);
            }
            base.OnTextChanged (oldText, text);
            _stringBuilder.Clear ();
            _stringBuilder.Append (Text);
        }
    }
}
