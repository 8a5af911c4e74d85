/*
 * Failed-challenge content view that yields a bool and can be cancelled, with a timer string
 * setter and a failed animation.
 */
using BRITEVEX.LevelRushRally.API.ViewContracts.Data;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using Evtero.Scene.V3;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyChallengeFailedView : IContentViewWithResult<bool>, ICancellable
    {
        void SetTimer(string timerStr);

        void PlayFailedAnimation();
    }
}
