/*
 * Keeps the game, remote UI factory and icon provider so callers can create GameIconSceneObjects
 * without passing those three each time.
 */
using Evtero;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Icons;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconFactory
    {
        private readonly Game _game;
        private readonly RemoteUIFactory _remoteUiFactory;
        private readonly IGameIconProvider _gameIconProvider;

        public GameIconFactory(Game game, RemoteUIFactory remoteUiFactory, IGameIconProvider gameIconProvider)
        {
            _game = game;
            _remoteUiFactory = remoteUiFactory;
            _gameIconProvider = gameIconProvider;
        }

        public GameIconSceneObject CreateIcon()
        {
            return new GameIconSceneObject(_game, _remoteUiFactory, _gameIconProvider);
        }

        /// <summary>
        /// Creates the icon and then calls SetData on it. When the sprite sheet is not cached,
        /// SetData starts an asynchronous load, so this returns the icon while it still shows the
        /// loading state.
        /// </summary>
        public GameIconSceneObject CreateIcon(GameIconViewModel iconView)
        {
            var icon = CreateIcon();
            icon.SetData(iconView);
            return icon;
        }
    }
}
