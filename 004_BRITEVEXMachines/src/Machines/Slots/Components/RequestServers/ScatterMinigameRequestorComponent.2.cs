using System;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Balance;
using XLog;
using SharedSpinCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat;

namespace BRITEVEX.Machines.Slots.Components
{
    // The newer request of the pick games (WheelScatterBonusPopup, the picker mini games): the pick goes with the cheat the
    // player's dev panel set, and the win the game names (winSource: the picked value, all values, a bet multiplier; none for
    // free spins) goes to the balance as the balance delta calculator counts a scatter win.
    public partial class ScatterMinigameRequestorComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ScatterMinigameRequestorComponent));

        public async Task<SpinMiniGameWinResponse> DoRequest(int selectedIndex, Func<SpinMiniGameWinResponse, double> winSource,
            SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            var response = await Request(selectedIndex, ToSpinCheat(cheat));

            if (response != null && winSource != null && Scope != null)
            {
                BalanceDeltaCalculatorComponent balanceDeltaCalculator;
                if (Scope.TryResolve(out balanceDeltaCalculator))
                {
                    balanceDeltaCalculator.CalculateScatterBalance(response, winSource);
                }
            }

            return response;
        }

        // The request's cheat by name (the two SpinCheat enums number their members differently).
        private static SharedSpinCheat ToSpinCheat(SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            switch (cheat)
            {
                case SYDENOR.Common.Model.Game.SpinCheat.None:
                    return SharedSpinCheat.None;
                case SYDENOR.Common.Model.Game.SpinCheat.Bonus:
                    return SharedSpinCheat.Bonus;
                case SYDENOR.Common.Model.Game.SpinCheat.FreeSpins:
                    return SharedSpinCheat.FreeSpins;
                case SYDENOR.Common.Model.Game.SpinCheat.Config:
                    return SharedSpinCheat.Config;
                case SYDENOR.Common.Model.Game.SpinCheat.ConfigInfinity:
                    return SharedSpinCheat.ConfigInfinity;
                case SYDENOR.Common.Model.Game.SpinCheat.Scatter:
                    return SharedSpinCheat.Scatter;
                case SYDENOR.Common.Model.Game.SpinCheat.RandomFreeSpins:
                    return SharedSpinCheat.RandomFreeSpins;
                case SYDENOR.Common.Model.Game.SpinCheat.ConfigFromDevice:
                    return SharedSpinCheat.ConfigFromDevice;
                case SYDENOR.Common.Model.Game.SpinCheat.SurpiseBonus:
                    return SharedSpinCheat.SurpiseBonus;
                default:
                    Log.Warn($"The scatter request has no cheat {cheat}; it goes without a cheat");
                    return SharedSpinCheat.None;
            }
        }
    }
}
