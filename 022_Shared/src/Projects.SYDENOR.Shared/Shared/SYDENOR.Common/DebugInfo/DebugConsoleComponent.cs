/*
 * Scene node that draws the lines supplied by an IDebugDisplay as text down from the top-left of
 * the current projection. Content comes either from a provider path or from an owned content
 * manager wrapped in a ContentNode. OnInitialize loads the glyph map once and creates one
 * TextLineRenderer per MaxLines slot. Draw reuses those slots every frame, stacking the lines
 * downward inside a push and pop of render states. Dispose releases the content node and the owned
 * manager when one was given.
 */
using ContentSystem;
using Evtero;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Graphics.Effects;
using Evtero.Renderers;
using Evtero.Scene.V3;

namespace SYDENOR.Common
{
    public class DebugConsoleComponent : ContainerNode
    {
        private readonly SYDENOR.Common.DebugInfo.IDebugDisplay _debugDisplay;
        private readonly DebugConsoleSettings _settings;
        private readonly ContentNode _contentNode;
        private readonly SYDENOR.Common.Resources.OwnedResource<Evtero.Content.IHierarchicContentManager> _ownedContentManager;

        private Effect _effect;
        private TextLineRenderer[] _fonts;
       

        public SYDENOR.Common.DebugInfo.IDebugDisplay DebugDisplay { get { return _debugDisplay; } }

        /// <summary>
        /// OffsetX replaces the projection's left edge X rather than being added to it.
        /// </summary>
        public float OffsetX { get; set; }

        public DebugConsoleComponent(Game game, SYDENOR.Common.DebugInfo.IDebugDisplay debugDisplay,
            IContentProvider contentProvider, DebugConsoleSettings settings)
            : base(game)
        {
            _debugDisplay = debugDisplay;
            _settings = settings;

            _contentNode = contentProvider.Get(_settings.ContentPath);
        }

        public DebugConsoleComponent(Game game, SYDENOR.Common.DebugInfo.IDebugDisplay debugDisplay,
            SYDENOR.Common.Resources.OwnedResource<Evtero.Content.IHierarchicContentManager> contentManager, string fontPath)
            : base(game)
        {
            _debugDisplay = debugDisplay;
            // This path has no content path, so the settings carry only the font path.
            _settings = new DebugConsoleSettings(null, fontPath);
            _ownedContentManager = contentManager;
            _contentNode = new ContentNode(null, contentManager.Resource);
        }

        protected override void OnInitialize()
        {
            // The renderer count is fixed here from MaxLines. Draw indexes _fonts by line number,
            // so GetDebugLines must not return more lines than MaxLines was at this point.
            _fonts = new TextLineRenderer[_debugDisplay.MaxLines];
            var glyphMap = _contentNode.ContentManager.Load<AbstractGlyphMap>(_settings.FontPath);
            for (int i = 0; i < _fonts.Length; i++)
            {
                var font = new TextLineRenderer
                {
                    LetterSpacing = 1f,
                    UseKerning = false,
                    UseAdvance = true,
                    GlyphMap = glyphMap,
                };
                _fonts[i] = font;
            }

            _effect = new VertexColor(RenderSupport);
        }

        public override void Draw(RenderContext renderSupport)
        {
            // States are pushed before the text and popped after it, so the text uses the
            // vertex-colour effect with alpha blending and later drawing gets the earlier states
            // back.
            renderSupport.BatchStateManager.PushStates(_effect, RenderSupport.BlendStatesManager.AlphaBlend);
            var currentLines = _debugDisplay.GetDebugLines();
            var leftTop = Game.GetCurrentProjection().GetLeftTop();
            leftTop.X = OffsetX;
            for (int i = 0; i < currentLines.Count; i++)
            {
                var debugLine = currentLines[i];
                var textRender = _fonts[i];
                textRender.Text = debugLine.Text;
                textRender.Draw(leftTop, Vector2D.Zero, Matrix2D.Identity, debugLine.Color, renderSupport.QuadBatch);
                // Each line starts below the previous one: with the top at 0 and 16-pixel lines,
                // the lines are drawn at Y 0, 16 and 32.
                leftTop.Y += textRender.TextBounds.Height;
            }
            renderSupport.BatchStateManager.PopStates();

            // Child nodes are drawn after the text and after the states are popped.
            base.Draw(renderSupport);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The content node is disposed in both construction paths; the owned manager
                // exists only in the second.
                _contentNode.Dispose();
                if (_ownedContentManager != null)
                    _ownedContentManager.Dispose();
            }
        }
    }

    public class DebugConsoleSettings
    {
        public readonly string ContentPath;
        public readonly string FontPath;

        public DebugConsoleSettings(string contentPath, string fontPath)
        {
            ContentPath = contentPath;
            FontPath = fontPath;
        }
    }
}
