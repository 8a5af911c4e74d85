/*
 * Classifies a spin response by its FreeSpinModeId: 2 means happy hour and 1 means sticky beer. A
 * null response matches neither.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    static class BrewfestExtensions
    {
        public static bool IsHappyHourFreeSpins(this SpinResponseEx response)
        {
            return response != null && response.FreeSpinModeId == 2;
        }

        public static bool IsStickyBeerFreeSpins(this SpinResponseEx response)
        {
            return response != null && response.FreeSpinModeId == 1;
        }
    }
}
