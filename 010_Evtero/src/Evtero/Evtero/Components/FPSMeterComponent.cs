/*
 * Draws one text line with the rendering API name, a batch count and a frame rate averaged over
 * several frames. Timing uses wall-clock time between Draw calls. The font is loaded when graphics
 * content loads.
 */
using System;
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero
{
    public class FPSMeterComponent: DrawableGameComponent
    {
        private readonly IContentManager _contentManager;

        private readonly TwoDimensionalModel _model;

        public TwoDimensionalModel Model { get { return _model; } }

        private readonly GlyphMapRenderContext _context;

        public string FontName { get; set; }

        public int FrameSampleCount { get; set; }

        /// <summary>
        /// Subtracted from the device's draw-call count before it is shown.
        /// </summary>
        public int ServiceBatchesCount { get; set; }

        private readonly TextRenderer _textRenderer;

        public TextRenderer TextRenderer { get { return _textRenderer; } }

        private readonly string _api;

        private BlendState _blendState;

        public FPSMeterComponent(Game game, IContentManager contentManager, string fontName)
            : base(game)
        {
            FontName = fontName;
            _contentManager = contentManager;
            _model = new TwoDimensionalModel();
            _context = new GlyphMapRenderContext();
            _textRenderer = new TextRenderer();
            // Seeds the clock so that the first interval is measured from construction.
            _dateTime = DateTime.UtcNow;
            FrameSampleCount = 10;
            _api = game.GraphicsAdapter.RenderingApi.ToString();
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();
            if (!string.IsNullOrEmpty(FontName))
            {
                _context.GlyphMap = _contentManager.Load<GlyphMap>(FontName, null);
                _blendState = RenderSupport.BlendStatesManager.AlphaBlend;
            }
        }

        private DateTime _dateTime;

        private TimeSpan _span;

        private string _fpsString;

        private int _frameCounter;

        public override void Draw(GameTime time, SpriteBatchManager manager)
        {
            // Adds the time since the last Draw. Every FrameSampleCount frames, the average frame
            // time gives the rate and both totals reset. Example: 10 frames over 200 ms give 20 ms
            // each and 50 FPS.
            DateTime now = DateTime.UtcNow;
            _span += now - _dateTime;
            _dateTime = now;
            if (++_frameCounter >= FrameSampleCount)
            {
                float span = (float)(_span.TotalMilliseconds / _frameCounter);
                float fps = 1000.0f;
                // A zero average would divide by zero, so the rate then stays at 1000.
                if (span != 0)
                {
                    fps /= span;
                }
                // The text changes only once per sample window and is redrawn unchanged in
                // between.
                _fpsString = string.Format("{0} Batches: {1} FPS: {2:N1}", 
                    _api, Game.GraphicsDevice.Info.DrawCallsCount - ServiceBatchesCount, fps);
                _frameCounter = 0;
                _span = TimeSpan.Zero;
            }
            manager.PushStates(_blendState);
            _textRenderer.Draw(_context.GetRenderParameters(_fpsString),
                _model.Position, _model.Origin, _model.Transform, _model.Color, _model.Size, manager);
            manager.PopStates();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Releases the glyph render context only on explicit disposal.
            if (disposing)
            {
                _context.Dispose();
            }
        }
    }
}
