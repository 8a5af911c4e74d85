/*
 * A text-editing widget that a touch opens and that keys then fill. A touch released inside its
 * touchable area sets the editing flag and opens the platform soft keyboard. After that, key-up
 * events edit an EditableText buffer, and each TextChanged pushes the new text into a renderer
 * child. That renderer is found lazily among the node's children, or a MultilineBitmapTextNode is
 * created to fill this node's bounds. A caret sprite with id "pipe" is shown only while editing.
 */
using Evtero.Events;
using Evtero.Input;

namespace Evtero.Scene.V3.Widgets
{
    public class TextBlockEditorNode : WidgetNode
    {
        private readonly EditableText _editableText = new EditableText();
        private TextBlockRendererNode _view;
        private SpriteNode _caret;
        /// <summary>
        /// Set only by this node's own touch and Back handling. IsEditing also needs the soft
        /// keyboard to be open, so closing the keyboard elsewhere hides the caret even though this
        /// flag stays true.
        /// </summary>
        private bool _editing;

        public TextBlockEditorNode(Game game) : base(game)
        {
            // Subscribed in the constructor, so edits made before initialization are still seen.
            // OnTextChanged drops them until a view exists or the node is initialized.
            _editableText.TextChanged += OnTextChanged;
        }

        public EditableText EditableText
        {
            get { return _editableText; }
        }

        public SoftInputType SoftInputType { get; set; }

        public bool IsEditing
        {
            get { return _editing && Game.Platform.SoftInput.IsOpened; }
        }

        public TextBlockRendererNode View
        {
            get
            {
                // The first access settles the renderer once. The first TextBlockRendererNode
                // returned by FindByType wins, and a new one is created only when none is found.
                if (_view == null)
                {
                    var found = FindByType<TextBlockRendererNode>();
                    if (found.Count > 0)
                    {
                        _view = found[0];
                    }
                    else
                    {
                        _view = new MultilineBitmapTextNode(Game);
                        // The size is copied from BoundingRect at first access. Later changes to
                        // this node's bounds do not resize the created renderer.
                        _view.BoundingRect = new Rectangle(0, 0, BoundingRect.Width, BoundingRect.Height);
                        AddChild(_view);
                    }
                    // Copies the current buffer into whichever renderer was chosen, so text
                    // entered before the view existed is not lost.
                    _view.TextBlockRenderer.Text = _editableText.Text;
                }
                return _view;
            }
        }

        public override void DispatchEvent(Event e)
        {
            // Every KeyEvent goes to OnKey and returns here. Key events therefore never reach
            // WidgetNode.DispatchEvent and never raise EventOccured.
            var keyEvent = e as KeyEvent;
            if (keyEvent != null)
            {
                OnKey(keyEvent);
                return;
            }
            base.DispatchEvent(e);
        }

        public override void Update(GameTime time, Evtero.Models.TransformModel transformModel, Evtero.Models.AbstractModel[] customModels)
        {
            // Caret visibility is refreshed every frame before the base update. When no caret was
            // found it is simply skipped.
            if (_caret != null)
                _caret.Visible = IsEditing;
            base.Update(time, transformModel, customModels);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // If no "pipe" sprite exists, _caret stays null and no caret is shown.
            _caret = FindById<SpriteNode>("pipe");
            // Reading View here forces the renderer to be found or created during initialization,
            // even if the text never changes.
            View.TextBlockRenderer.Text = _editableText.Text;
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            var up = e as UpEvent;
            // Only a touch release (UpEvent) at the UpTouch location inside TouchableArea starts
            // editing. The event is accepted before base.OnTouch raises TouchEvent.
            if (up != null && IsInPoint(up.UpTouch.Location, TouchableArea))
            {
                _editing = true;
                Game.Platform.SoftInput.Show(this, SoftInputType);
                e.Accept();
            }
            base.OnTouch(e);
        }

        protected virtual void OnKey(KeyEvent keyEvent)
        {
            // Key-down and other states return before Accept, so only key-up events are consumed.
            if (keyEvent.State != KeyState.Up)
                return;
            switch (keyEvent.KeyCode)
            {
                case Keys.BackSpace:
                    _editableText.Backspace();
                    break;
                case Keys.Enter:
                    _editableText.Append('\n');
                    break;
                // Keys.Back is distinct from BackSpace: it ends editing and hides the keyboard
                // without touching the text.
                case Keys.Back:
                    _editing = false;
                    Game.Platform.SoftInput.Hide();
                    break;
                default:
                    // A KeySymbol of 0 means the key carries no character. Enter bypasses Accepts,
                    // so it appends '\n' even in number input.
                    if (keyEvent.KeySymbol != 0 && Accepts(keyEvent.KeySymbol))
                        _editableText.Append(keyEvent.KeySymbol);
                    break;
            }
            // Every key-up is accepted, including symbols that Accepts rejected.
            keyEvent.Accept();
        }

        protected virtual bool Accepts(char symbol)
        {
            // For example, with NumberInput, '7' passes and 'a' is rejected. Any other
            // SoftInputType accepts every symbol.
            return SoftInputType != SoftInputType.NumberInput || char.IsDigit(symbol);
        }

        private void OnTextChanged(string text)
        {
            // Before initialization and before any view exists, reading View would create a
            // renderer too early. The change is dropped instead, and the View getter or
            // OnInitialize later copies the current text.
            if (_view != null || IsInitialized)
                View.TextBlockRenderer.Text = text;
        }
    }
}
