/*
 * Builds the end-of-free-spins popup showing the total win, the spin count and a multiplier
 * formula. The values start from the response's free-spin totals and are replaced when gift spins
 * came before the round. The base figure in the formula is the win divided by the multiplier,
 * rounded to two decimals.
 */
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups;
using EndFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.EndFreespinPopupComponent;
using EndFreeSpinPopup = BRITEVEX.Machines.UI.Popups.V3.EndFreeSpinPopup;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal class MultiplierEndFreeSpinsPopupComponent : EndFreespinPopupComponent
    {
        public MultiplierEndFreeSpinsPopupComponent(EndFreespinPopupComponentHolder componentHolder)
            : base(componentHolder)
        {
        }

        protected override PopupV3<Unit> CreatePopup(SpinResponseEx current)
        {
            return CreateEndFreespinPopup(current);
        }

        public EndFreeSpinPopup CreateEndFreespinPopup(SpinResponseEx current)
        {
            int freeSpinsCount = current.TotalFreeSpins;
            int freeSpinsMultiplier = current.FreeSpinsMultiplier;
            double freeSpinsWinAmount = current.FreeSpinsAmount;
            // Example: a win of 150 with multiplier 3 gives 50. Because the division is done in
            // double, a multiplier of 0 yields infinity or NaN instead of throwing.
            double minTotalRetriggeringWin = freeSpinsWinAmount / freeSpinsMultiplier;
            minTotalRetriggeringWin = System.Math.Round(minTotalRetriggeringWin, 2);
            NreSpinResult nreSpinResult = current.AsNre().spinResult;
            if (nreSpinResult.previousTotalGiftSpins > 0)
            {
                // Gift spins are still pending, so the popup shows only the free spins won during
                // gift spins and their win. If there were none, the gift spins are taken off the
                // count: a total of 15 with 5 gift spins shows 10.
                if (nreSpinResult.nextSpinWillBeGift)
                {
                    if (nreSpinResult.freeSpinsDuringGiftFreeSpinsCount > 0)
                    {
                        freeSpinsCount = nreSpinResult.freeSpinsDuringGiftFreeSpinsCount;
                        freeSpinsWinAmount = nreSpinResult.freeSpinsDuringGiftFreeSpinsWin;
                        minTotalRetriggeringWin = freeSpinsWinAmount / freeSpinsMultiplier;
                        minTotalRetriggeringWin = System.Math.Round(minTotalRetriggeringWin, 2);
                    }
                    else
                    {
                        freeSpinsCount -= nreSpinResult.previousTotalGiftSpins;
                    }
                }
                else if (StateMachine.MakeRequest.PreviousResponse.FreeSpins.IsGift)
                {
                    freeSpinsCount = nreSpinResult.previousTotalGiftSpins;
                    freeSpinsWinAmount = nreSpinResult.giftFreeSpinsWin;
                    minTotalRetriggeringWin = nreSpinResult.giftFreeSpinsWin;
                }
            }

            return MachinesUIFactory
                .CreateAndInitialize<EndFreeSpinPopup>()
                .WithTotalWin(freeSpinsWinAmount)
                .WithSpinsWin(freeSpinsCount)
                .WithFormula(minTotalRetriggeringWin, freeSpinsMultiplier, freeSpinsWinAmount);
        }
    }
}
