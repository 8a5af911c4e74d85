/*
 * Draws a progress bar from a sprite sheet: an optional three-part background, then a fill clipped
 * to the value and tinted by blending three colours, then an optional label. With more than five
 * frames, frames 0 to 2 are the background's middle, left and right pieces and frames 3 to 5 the
 * fill's. Otherwise the fill uses frames 0 to 2 and no background is drawn. All drawing happens
 * between a pushed ColorModulation state and its pop, and LoadGfxContent must run before Draw.
 */
using System;
using Evtero.Content;
using Evtero.Graphics;


namespace Evtero.Scene.Widgets.Styles
{
    using Sprite = Evtero.Graphics.Sprite;
    public class ProgressBarStyle : Style
    {
        private readonly ColorModulation _effect;

        private readonly Sprite _sprite;

        private TextLineRenderer _textLineRenderer;
        private GlyphMapRenderContext _context;

        public ProgressBarStyle(RenderSupport renderSupport, IContentManager manager) :
            base(renderSupport, manager)
        {
            this._sprite = new Sprite();
            // All three start white, so the blended fill colour stays white before it is
            // multiplied by worldColor.
            this.MinColor = Color.White;
            this.MaxColor = Color.White;
            this.MiddleColor = Color.White;
            this._effect = new ColorModulation(renderSupport);
            this._effect.TextureFunction = TextureFunction.Modulate;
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

        public Color MinColor { get; set; }

        public Color MiddleColor { get; set; }

        public Color MaxColor { get; set; }

        public override bool Draw(
            SceneObjectModel model,
            StyleOption styleOption,
            SpriteBatchManager manager)
        {
            bool handled = false;
            
            StyleOptionProgressBar option = styleOption as StyleOptionProgressBar;

            this._sprite.SpriteFrameSheet = option.SpriteFrameSheet;

            this._textLineRenderer.GlyphMap = option.GlyphMap;
            Numeric numeric = option.Numeric;
            // The label shows the value rescaled to 0..100; with a null Format the text is null
            // and the later check skips the label.
            if (option.Format != null)
            {
                this._textLineRenderer.Text =
                    String.Format(option.Format, numeric.Scale(0, 100));
            }
            else
            {
                this._textLineRenderer.Text = null;
            }

            // The same value rescaled to 0..1 drives both the fill width and the colour blend.
            float scaledValue = numeric.Scale(0, 1);
            this._sprite.DimensionSource = DimensionSource.Size;
            // Clears any clip left from an earlier fill, so the background pieces use whole
            // frames.
            this._sprite.SourceFrame = Rectangle.Empty;
            manager.PushStates(this._effect, null, null, null, null);

            int frameOffset = 0;
            if (this._sprite.SpriteFrameSheet.frameCount > 5)
            {
                this._sprite.Frame = 1;
                this._sprite.Draw(
                    model.worldPosition,
                    model.origin,
                    model.worldTransform,
                    model.worldColor,
                    new Size(
                        this._sprite.SpriteFrameSheet[1].width,
                        model.size.Height),
                    manager);

                // The middle piece gets whatever width the two caps leave: a bar 200 wide with
                // 10-pixel caps gives 180.
                int middleWidth = model.size.Width - (this._sprite.SpriteFrameSheet[1].width + this._sprite.SpriteFrameSheet[2].width);
                // Each later piece is offset from the origin by the widths already drawn, so the
                // three pieces sit side by side.
                Vector2D offset =
                    new Vector2D(-this._sprite.SpriteFrameSheet[1].width + model.origin.X, model.origin.Y);
                this._sprite.Frame = 0;
                handled |= this._sprite.Draw(
                    model.worldPosition,
                    offset,
                    model.worldTransform,
                    model.worldColor,
                    new Size(middleWidth, model.size.Height), 
                    manager);

                offset.X = -this._sprite.SpriteFrameSheet[1].width - middleWidth + model.origin.X;
                this._sprite.Frame = 2;
                handled |= this._sprite.Draw(
                    model.worldPosition,
                    offset,
                    model.worldTransform,
                    model.worldColor,
                    new Size(
                        this._sprite.SpriteFrameSheet[2].width,
                        model.size.Height),
                    manager);

                // The fill then reads its frames three places further on in the sheet.
                frameOffset = 3;
            }
            // Fill width in pixels, truncated; 200 * 0.37 gives 74.
            int width = (int)(model.size.Width * scaledValue);
            // At least three frames are needed for the fill's left, middle and right pieces.
            if (width > 0 && this._sprite.SpriteFrameSheet.frameCount > 2)
            {
                Color color;
                // Below half, the colour blends Min to Middle at twice the fraction; above half,
                // Middle to Max at twice the fraction minus one, so 0.75 gives 0.5 between Middle
                // and Max.
                if (scaledValue <= 0.5f)
                {
                    color = Color.LinearInterpolation(
                        this.MinColor, this.MiddleColor, scaledValue * 2);
                }
                else
                {
                    color = Color.LinearInterpolation(
                        this.MiddleColor, this.MaxColor, scaledValue * 2 - 1);
                }
                color = Color.Multiply(model.worldColor, color);

                int left = this._sprite.SpriteFrameSheet[1 + frameOffset].width;
                int height = this._sprite.SpriteFrameSheet[1 + frameOffset].height;

                // The left piece's source rectangle is clipped to the fill width, at most the
                // whole cap: with a 10-pixel cap and a fill of 6, only 6 source pixels are used.
                int lenth = width;
                if (lenth > left)
                {
                    lenth = left;
                }

                this._sprite.Frame = 1 + frameOffset;
                this._sprite.SourceFrame = new Rectangle(0, 0, lenth, height);
                handled |= this._sprite.Draw(
                        model.worldPosition,
                        model.origin,
                        model.worldTransform,
                        color, new Size(left, model.size.Height),
                        manager);

                if (width > left)
                {
                    int right = this._sprite.SpriteFrameSheet[2 + frameOffset].width;
                    lenth = width - left;
                    // The middle fill stops where the right cap begins: with width 200, caps of 10
                    // and a fill of 195, the 185 left over is cut to 180.
                    if (lenth > model.size.Width - left - right)
                    {
                        lenth = model.size.Width - left - right;
                    }
                    Vector2D offset = new Vector2D(-left + model.origin.X, model.origin.Y);
                    this._sprite.SourceFrame = Rectangle.Empty;
                    this._sprite.Frame = frameOffset + 0;
                    this._sprite.Draw(
                            model.worldPosition,
                            offset,
                            model.worldTransform,
                            color, new Size(lenth, model.size.Height),
                            manager);
                    // Start of the right cap, measured from the bar's left edge.
                    offset.X = -(model.size.Width - right) + model.origin.X;

                    // The right cap is drawn only once the fill reaches it, clipped to 195 - 190 =
                    // 5 pixels in the example above.
                    if (width > model.size.Width - right)
                    {
                        lenth = width - (model.size.Width - right);
                        this._sprite.Frame = frameOffset + 2;
                        this._sprite.SourceFrame = new Rectangle(0, 0, lenth, height);
                        this._sprite.Draw(
                                model.worldPosition,
                                offset,
                                model.worldTransform,
                                color,
                                new Size(right, model.size.Height),
                                manager);
                    }
                }
            }

            // The label is skipped when Format was null or the formatted text is empty.
            if (this._textLineRenderer != null && !String.IsNullOrEmpty(_textLineRenderer.Text))
            {
                // Centred the same way as button text: half the leftover width and height on each
                // side.
                Vector2D textOffset = new Vector2D(
                    -(model.size.Width - this._textLineRenderer.TextBounds.Width) / 2 + model.origin.X,
                    -(model.size.Height - this._textLineRenderer.TextBounds.Height) / 2 + model.origin.Y);

                handled |= this._textLineRenderer.Draw(
                        model.worldPosition,
                        textOffset, 
                        model.worldTransform,
                        model.worldColor, 
                        model.size, 
                        manager);
            }
            // Matches the PushStates call above, so the modulation state does not leak into later
            // drawing.
            manager.PopStates();

            return handled;
        }
    }
}
