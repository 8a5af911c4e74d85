/*
 * Starts a download of the first lobby game's resources under several conditions. The first game
 * must be unlocked for the user's level, active or developer, and neither downloaded nor
 * downloading, and the second lobby game must not be unlocked. Games are looked up by position in
 * the lobby list. Lookup failures are logged and turned into GameModel.Empty, so a missing first
 * game stops the download and a missing second game counts as not unlocked.
 */
using System;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using System.Linq;
using JetBrains.Annotations;
using BRITEVEX.RemoteResourcesExtensions;
using RemoteResources;

namespace BRITEVEX.Arena.Arena.Arena.Commands
{
    public class AutoLoadingFirstGameResourcesCommand
    {
        [UsedImplicitly] private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AutoLoadingFirstGameResourcesCommand");
        private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IGamesProvider _gamesProvider;
        
        public AutoLoadingFirstGameResourcesCommand(RemoteResourceManagerStrategy remoteResourceManagerStrategy, 
            IUserInfoProvider userInfoProvider, 
            IGamesProvider gamesProvider)
        {
            _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
            _userInfoProvider = userInfoProvider;
            _gamesProvider = gamesProvider;
        }

        /// <summary>
        /// Because this is async void, callers can't await it or observe its exceptions; control
        /// returns to them at the first await.
        /// </summary>
        public async void Execute()
        {
            var gameModel = GetFirstGame();

            // Example: the lobby holds only one eligible game. Position 1 is out of range and
            // yields Empty, so the second game counts as not unlocked and the download proceeds.
            var weCanDownloadResources = !gameModel.IsEmpty && !IsSecondGameUnlocked();
            if (!weCanDownloadResources)
                return;

            Log.Trace(LogCategory.Machine | LogCategory.Application | LogCategory.Event, string.Format("Try to download game {0} resources", gameModel.GameId));
            await _remoteResourceManagerStrategy.DownloadOrPrioritize(gameModel, true);
        }

        private bool IsSecondGameUnlocked()
        {
            var gameModel = GetGameOnPosition(1);
            return !gameModel.IsEmpty && gameModel.IsUnlocked(_userInfoProvider.UserLevel);
        }

        private GameModel GetGameOnPosition(int position)
        {
            var game = GameModel.Empty;

            try
            {
                // ElementAt past the end of the sequence throws ArgumentOutOfRangeException, which
                // is caught below.
                game = _gamesProvider.GamesRepository.GetGameModelsByType("lobby").ElementAt(position);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Positions are logged one-based, so index 1 appears as position 2.
                Log.Error(string.Format("Lobby games array doesn't contain game on position {0}", position + 1), e);
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Can't get game from lobby games on position {0}", position + 1), e);
            }

            return game;
        }
        
        private GameModel GetFirstGame()
        {
            var game = GetGameOnPosition(0);
            return !EligibleForGameResourcesDownloading(game) ? GameModel.Empty : game;
        }

        private bool EligibleForGameResourcesDownloading(GameModel game)
        {
            // A finished or in-progress download rules the game out before the level and active
            // checks run.
            var gameResourceStatus = _remoteResourceManagerStrategy.GetStatus(game.ResourceId, "0.0.0");
            if (gameResourceStatus.IsDownloaded || gameResourceStatus.IsDownloading)
                return false;

            return game.IsUnlocked(_userInfoProvider.UserLevel) && game.IsActiveOrDeveloper;
        }
    }
}
