/*
 * Shows a popup by holder id, with a WaitAction and optional data.
 */
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Contracts
{
    public interface IBonusPopupShowable
    {
        void ShowPopup(string popupHolderId, WaitAction waitForPopupClosedAction, object bonusShowablePopupData);
    }
}
