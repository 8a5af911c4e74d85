/*
 * Event asking a handler to scroll to a game by id and launch it. Its Result task lets the
 * publisher wait until the handler calls Complete.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using Evtero;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Navigation.Events
{
    public class ScrollAndLaunchGameEvent : IEvent
    {
        private readonly TaskCompletionSource<Unit> _resultCompletionSource;

        public readonly int GameId;
        public readonly GameLaunchSource LaunchSource;
        public readonly Task Result;

        public ScrollAndLaunchGameEvent(int gameId, GameLaunchSource launchSource)
        {
            GameId = gameId;
            LaunchSource = launchSource;

            _resultCompletionSource = new TaskCompletionSource<Unit>();
            Result = _resultCompletionSource.Task;
        }

        public void Complete()
        {
            // TrySetResult makes repeated calls harmless. Result only ever completes successfully
            // from this code, never faulted or cancelled.
            _resultCompletionSource.TrySetResult(Unit.Nothing);
        }
    }
}
