/*
 * Scene node that hosts one GameIconView. The constructor creates the view, sizes the node to the
 * view's item size, sets alpha blending and adds every view node as a child. SetData shows the
 * icon sheet at once if the provider's TryGet yields one. Otherwise it shows a loading state and
 * asks the provider's Get, switching to loaded when a sheet comes back. Dispose cancels the
 * current token source, detaches the view nodes and disposes the view before the base disposal.
 */
using System.Threading;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using Evtero.Sprite;
using SYDENOR.Common.View;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.API.View;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconNode : RenderStatesControlNode, IGameIconNode
    {
        private readonly GameIconView _view;
        private readonly IGameIconProvider _gameIconProvider;
        /// <summary>
        /// Replaced on each SetData that misses in TryGet; any existing one is cancelled first by
        /// SetData and by Dispose.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public IGameIconView View
        {
            get { return _view; }
        }

        public RenderStatesControlNode ViewContainer
        {
            get { return this; }
        }

        public GameIconNode(Game game, IUIFactory uiFactory, IGameIconProvider gameIconProvider) : base(game,
            RegistrationOptions.None)
        {
            _view = uiFactory.CreateAndInitialize<GameIconView>();
            _gameIconProvider = gameIconProvider;
            // Bounds come from the view's item size so that the node takes up the icon's full
            // area.
            BoundingRect = new Rectangle(_view.ItemSize);

            RenderStates.BlendState = Game.RenderSupport.BlendStatesManager.AlphaBlend;

            foreach (AbstractNode c in _view.Views)
            {
                AddChild(c);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                }

                // Children are detached before the view is disposed, so the node no longer holds
                // disposed nodes.
                foreach (AbstractNode c in _view.Views)
                {
                    RemoveChild(c);
                }

                _view.Dispose();
            }

            base.Dispose(disposing);
        }

        public void SetData(GameIconViewModel data)
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
            }

            SpriteFrameSheet sheet;
            if (_gameIconProvider.TryGet(data.GameModel, out sheet))
            {
                // The TryGet hit path returns straight away and creates no token source; the tag
                // passed is always 0.
                _view.SetData(new GameIconDataLoaded(data, sheet), 0);
                return;
            }

            // The loading state stays if Get returns null, since the loaded state is set only for
            // a non-null sheet.
            _view.SetData(new GameIconDataLoading(data), 0);

            _cancellationTokenSource = new CancellationTokenSource();
            SpriteFrameSheet resourceSheet = _gameIconProvider.Get(data.GameModel);
            if (resourceSheet != null)
            {
                _view.SetData(new GameIconDataLoaded(data, resourceSheet), 0);
            }
        }
    }
}
