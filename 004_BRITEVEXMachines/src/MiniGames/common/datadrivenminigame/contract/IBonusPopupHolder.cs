/*
 * Disposable holder of a bonus popup scene that creates the scene from bonus data and optional
 * extra data, returns it, and supplies a task for showing it.
 */
using NewMinigameEngine.Core;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Contracts
{
    public interface IBonusPopupHolder : IDisposable
    {
        SceneBase GetPopup();
        
        void CreatePopup(BonusDtoBase bonusDtoBase, object bonusShowablePopupData = null);

        Task GetShowPopupTask(BonusDtoBase bonusDtoBase, object bonusShowablePopupData = null);
    }
}
