/*
 * Extends WebImageNode so that, once its image loads, the node is scaled to fit within 99% of the
 * current projection, centred on it, and LoadedAndReady is raised with the load result.
 * WithCloseButton can add a close button that starts hidden, sits at the top-right of the scaled
 * bounds and forwards its clicks as CloseClick. The Loaded handler is attached in the constructor
 * and detached when disposing.
 */
namespace BRITEVEX.CommonViews.Items
{
    using Evtero;
    using Evtero.Ext;
    using Evtero.Renderers;
    using Evtero.Scene.V3;
    using SYDENOR.Common.Logging;
    using SYDENOR.Common.Network;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls.V3;
    using SYDENOR.Common.View;
    using BRITEVEX.CommonViews;
    using System;

    public class BackGroundWebImageNode : WebImageNode
    {
        /// <summary>
        /// Both events start with empty handlers, so raising them needs no null check.
        /// </summary>
        public event Action<bool> LoadedAndReady = a => { };
        public event Action CloseClick = () => { };

        private SquareCloseButton _closeBtn;

        /// <summary>
        /// Requires WithCloseButton to have run first, because _closeBtn is null until then.
        /// SetCloseButtonVisible checks for null instead.
        /// </summary>
        public bool CloseButtonVisible => !_closeBtn.Hidden;

        public BackGroundWebImageNode(Game game, WebImageLoader webImageLoader, bool loadInQueue = true) : base(game, webImageLoader, loadInQueue)
        {
            Loaded += OnImageLoaded;
        }

        public BackGroundWebImageNode WithCloseButton(IUIFactory uiFactory)
        {
            _closeBtn = uiFactory.CreateAndInitialize<SquareCloseButton>();
            _closeBtn.Button.Clicked += () => { CloseClick(); };
            // Starts hidden; only SetCloseButtonVisible shows it.
            _closeBtn.Hidden = true;
            AddChild(_closeBtn);
            return this;
        }

        public void SetCloseButtonVisible(bool visible)
        {
            if (_closeBtn != null)
            {
                _closeBtn.Hidden = !visible;
            }
        }

        private void OnImageLoaded(bool success)
        {
            if (success)
            {
                RenderStates.BlendState = Game.RenderSupport.BlendStatesManager.AlphaBlend;

                var gameRect = Game.GetCurrentProjection();
                var maxWidth = gameRect.Width * 0.99f;
                var maxHeight = gameRect.Height * 0.99f;

                var scaleWidth = maxWidth / Texture.Width;
                var scaleHeight = maxHeight / Texture.Height;

                // The smaller ratio keeps both sides inside the limits and preserves the aspect
                // ratio. For example, a 2000x1000 texture in a 1000x1000 projection has limits of
                // 990x990 and ratios of 0.495 and 0.99, so the scale is 0.495 and the bounds are
                // 990x495. Textures smaller than the limits are scaled up the same way.
                var scale = Math.Min(scaleWidth, scaleHeight);

                BoundingRect = new Rectangle(0, 0, (int)(Texture.Width * scale), (int)(Texture.Height * scale));
                // A centred origin makes the Position set below put the image's middle at the
                // projection midpoint.
                TransformModel.Origin = new Vector2D(BoundingRect.Width / 2f, BoundingRect.Height / 2f);

                TransformModel.Position = Game.GetCurrentProjection().GetMidpoint();

                SetCloseButtonPosition();
            }

            // Raised on failure too, with false, so listeners learn the outcome either way. The
            // layout above runs only on success.
            LoadedAndReady(success);
        }

        private void SetCloseButtonPosition()
        {
            if (_closeBtn != null)
            {
                // Places the button half its width in from the right edge and half its height down
                // from the top of this node's bounds. It is called only after a successful load
                // has set BoundingRect.
                _closeBtn.TransformModel.Position = new Vector2D((float)(BoundingRect.Width - _closeBtn.Button.BoundingRect.Width / 2), _closeBtn.Button.BoundingRect.Height / 2f);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Loaded -= OnImageLoaded;
            }
            base.Dispose(disposing);
        }
    }
}
