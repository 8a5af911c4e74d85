/*
 * Draws a text field as one sprite-sheet frame stretched to the widget size, with its text centred
 * on top. The frame is chosen from the option's Enabled and On flags, and the sprite and text
 * results are OR-ed together. LoadGfxContent must run before Draw, because it creates the text
 * renderer.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene.Widgets.Styles
{
    using Sprite = Evtero.Graphics.Sprite;
    public class TextEditStyle : Style
    {
        private readonly Sprite _sprite;

        private TextLineRenderer _textLineRenderer;
        private GlyphMapRenderContext _context;

        public TextEditStyle(RenderSupport renderSupport, IContentManager manager)
            : base(renderSupport, manager)
        {
            _sprite = new Sprite();
        }

        public override void LoadGfxContent()
        {
            _context = new GlyphMapRenderContext();
            _textLineRenderer = new TextLineRenderer(_context);
        }

        public override void UnLoadGfxContent()
        {
            _context.Dispose();
        }

        public override bool Draw(
            SceneObjectModel model,
            StyleOption styleOption,
            SpriteBatchManager manager)
        {
            bool handled = false;
            StyleOptionTextEdit option = styleOption as StyleOptionTextEdit;

            _sprite.SpriteFrameSheet = option.SpriteFrameSheet;

            _textLineRenderer.GlyphMap = option.GlyphMap;
            _textLineRenderer.Text = option.Text;
            // Frame 0 is enabled, 1 enabled and on, 2 on but disabled, and 3 disabled; these are
            // not the same frame numbers ButtonStyle uses. Other combinations keep the previous
            // frame.
            switch (option.State)
            {
                case StyleState.Enabled | StyleState.On:
                    _sprite.Frame = 1;
                    break;
                case StyleState.On:
                    _sprite.Frame = 2;
                    break;
                case StyleState.Enabled:
                    _sprite.Frame = 0;
                    break;
                case StyleState.None:
                    _sprite.Frame = 3;
                    break;
            }
            _sprite.DimensionSource = DimensionSource.Size;
            handled |= _sprite.Draw(model.worldPosition, model.origin, model.worldTransform, model.worldColor, model.size, manager);
            // Centres the text: a 120x30 field with 80x16 text gives the origin minus (20, 7).
            Vector2D offset = new Vector2D(
                -(model.size.Width - _textLineRenderer.TextBounds.Width) / 2 + model.origin.X,
                -(model.size.Height - _textLineRenderer.TextBounds.Height) / 2 + model.origin.Y);
            handled |= _textLineRenderer.Draw(model.worldPosition, offset, model.worldTransform, model.worldColor, model.size, manager);
            return handled;
        }
    }
}
