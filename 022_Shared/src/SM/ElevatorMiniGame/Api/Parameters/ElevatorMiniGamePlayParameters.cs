/*
 * Immutable parameters for the elevator mini game: view context id, integer DynamicRewards, game
 * type key, title and play mode. The constructor stores each argument unchanged, so null strings
 * pass through.
 */
using SM.ElevatorMiniGame.Api.Model;

namespace SM.ElevatorMiniGame.Api.Parameters
{
    public class ElevatorMiniGamePlayParameters
    {
        public ElevatorMiniGamePlayParameters(string viewContextId, int dynamicRewards, string gameTypeKey, string title,
            ElevatorMiniGamePlayMode mode)
        {
            ViewContextId = viewContextId;
            DynamicRewards = dynamicRewards;
            GameTypeKey = gameTypeKey;
            Title = title;
            Mode = mode;
        }

        public string ViewContextId { get; }

        public int DynamicRewards { get; }

        public string GameTypeKey { get; }

        public string Title { get; }

        public ElevatorMiniGamePlayMode Mode { get; }
    }
}
