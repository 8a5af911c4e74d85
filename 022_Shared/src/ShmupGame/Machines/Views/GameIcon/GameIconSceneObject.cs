/*
 * Scene object that wraps one GameIconView. The constructor builds the view, takes the view's item
 * size as its own size and adds the view's child objects as its children. SetData shows the loaded
 * icon at once when the provider already holds the sprite sheet. Otherwise it shows the loading
 * state, awaits the provider and then swaps in the loaded state. A later SetData call or Dispose
 * cancels the token of a pending load.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Icons;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconSceneObject : SceneObject
    {
        private readonly GameIconView _view;
        private readonly IGameIconProvider _gameIconProvider;
        private CancellationTokenSource _cancellationTokenSource;
        public GameIconView View { get { return _view; } } 

        public GameIconSceneObject(Game game, RemoteUIFactory remoteUiFactory, IGameIconProvider gameIconProvider) : base(game)
        {
            _view = remoteUiFactory.CreateAndInitialize<GameIconView>();
            _gameIconProvider = gameIconProvider;
            Model.Size = _view.ItemSize;

            foreach (var child in _view.Views)
                AddChild(child);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (_cancellationTokenSource != null)
                {
                    // Cancels a pending icon load before the view and its children are torn down.
                    _cancellationTokenSource.Cancel();
                }

                foreach (var child in _view.Views)
                    RemoveChild(child);

                _view.Dispose();
            }

            base.Dispose(disposing);
        }

        public async void SetData(GameIconViewModel data)
        {
            // Cancels the previous request so that a slow earlier load cannot overwrite newer
            // data. A cached hit below does not create a new token source.
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
            }

            SpriteFrameSheet gameIconTexture;

            if (_gameIconProvider.TryGet(data.GameModel, out gameIconTexture))
            {
                _view.SetData(new GameIconDataLoaded(data, gameIconTexture), 0);
            }
            else
            {
                _view.SetData(new GameIconDataLoading(data), 0);

                _cancellationTokenSource = new CancellationTokenSource();
                var q = await _gameIconProvider.Get(data.GameModel, _cancellationTokenSource.Token);
                // A null result leaves the loading state on screen.
                if (q != null)
                    _view.SetData(new GameIconDataLoaded(data, q), 0);
            }
        }
    }
}
