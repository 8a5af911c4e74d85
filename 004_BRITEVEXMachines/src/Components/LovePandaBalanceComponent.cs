/*
 * Skips win-amount processing for a BonusGameEndedEvent while the current bonus response has bonus
 * number 1. Every other win-amount event goes through the base balance component.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.UI.LobbyControllers;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DynamicBonus;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaBalanceComponent : BalanceComponent
    {
        public LovePandaBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
        }

        protected override void ProcessWinAmountEvent(WinAmountEvent e)
        {
            // For bonus number 1 the end-bonus handler adds this same amount to the free-spin
            // counts instead.
            if (e is BonusGameEndedEvent && StateMachine.Bonus.CurrentResponse.BonusNumber == 1)
            {
                return;
            }
            base.ProcessWinAmountEvent(e);
        }
    }
}
