/*
 * Succeeded-challenge content view that yields a bool and can be cancelled; it takes data and
 * raises play and save-for-later clicks. PlayShow returns nothing, while PlayClose returns a task
 * to await.
 */
using BRITEVEX.LevelRushRally.API.ViewContracts.Data;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyChallengeSucceedView : IContentViewWithResult<bool>, ICancellable
    {
        event Action PlayClicked;

        event Action SaveForLaterClicked;

        void SetData(LevelRushRallyChallengeSucceedViewData data);

        void PlayShow();

        Task<Unit> PlayClose();
    }
}
