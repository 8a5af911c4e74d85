using SM.ElevatorMiniGame.Api.Model;

namespace SM.ElevatorMiniGame.Api.Parameters
{
    /// <summary>
    /// What the elevator mini game is shown with (the "SM.ElevatorMiniGame"/"ShowElevatorMiniGame" command's argument):
    /// the view context it is shown in (by id), the rewards it hands out, its game type's key, its title and play mode.
    /// </summary>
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
