/*
 * Overload of the scatter minigame request that converts a client cheat for the server and sends
 * the selection. When a balance delta calculator can be resolved, it computes the scatter balance
 * from the response with the given win source.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Balance;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class ScatterMinigameRequestorComponent
    {
        public async Task<SpinMiniGameWinResponse> DoRequest(int selectedIndex, Func<SpinMiniGameWinResponse, double> winSource,
            SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            var response = await Request(selectedIndex, BRITEVEX.Machines.Networking.API.GameApiExtensions.ToServerCheat(cheat));

            // The balance step is skipped, not failed, when the response, the win source or the
            // scope is missing, or when no calculator is registered; the response is returned
            // either way.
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
    }
}
