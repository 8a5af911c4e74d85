/*
 * Navigation events published through the event infrastructure. Most carry no data and act as
 * plain signals, while LaunchGameEvent carries the game icon view model and the launch source, and
 * OpenDefaultRoomEvent carries a force flag.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class CloseTournamaniaEvent : IEvent
    {
    }

    public class LaunchGameEvent : IEvent
    {
        private readonly BRITEVEX.Games.API.Model.GameIconViewModel _game;
        private readonly BRITEVEX.Games.API.Model.GameLaunchSource _gameLaunchSource;

        public BRITEVEX.Games.API.Model.GameLaunchSource GameLaunchSource
        {
            get { return _gameLaunchSource; }
        }

        public BRITEVEX.Games.API.Model.GameIconViewModel Game
        {
            get { return _game; }
        }

        /// <summary>
        /// Both values are held in read-only fields behind getters, so the event cannot be changed
        /// after it is published.
        /// </summary>
        public LaunchGameEvent(BRITEVEX.Games.API.Model.GameIconViewModel game, BRITEVEX.Games.API.Model.GameLaunchSource gameLaunchSource)
        {
            _game = game;
            _gameLaunchSource = gameLaunchSource;
        }

    }

    public class OpenClassicRoomEvent : IEvent
    {
    }

    public class OpenDefaultRoomEvent : IEvent
    {
        public readonly bool IsForcibly;

        /// <summary>
        /// Omitting the argument gives an ordinary, non-forced request.
        /// </summary>
        public OpenDefaultRoomEvent(bool isForcibly = false)
        {
            IsForcibly = isForcibly;
        }

    }

    public class OpenFavoritesRoomEvent : IEvent
    {
    }

    public class ResetEvent : IEvent
    {
    }

}
