/*
 * Arena challenge view contract that is also a timer view and frame observer; it takes challenge
 * data, a reach-level string and booster state, and raises CloseClicked.
 */
using System;
using BRITEVEX.LevelRushRally.API.ViewContracts.Data;
using BRITEVEX.Viper.Extensions.Timer.View;
using SYDENOR.Common.Utils;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyArenaChallengeView : ITimerView, IFrameObserver
    {
        event Action CloseClicked;

        void SetData(LevelRushRallyArenaChallengeViewData data);

        void SetReachLevel(string levelStr);

        void SetBoosterActive(bool active);
    }
}
