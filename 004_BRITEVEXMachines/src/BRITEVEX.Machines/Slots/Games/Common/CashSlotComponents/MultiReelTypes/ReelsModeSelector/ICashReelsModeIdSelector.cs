/*
 * Picks reels mode ids from a spin response. It exposes default and independent mappings as
 * string-to-int dictionaries, and GetActualReelsModeId returns the id that applies to that
 * response.
 */
using BRITEVEX.Machines.Networking.Model;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector
{
    public interface ICashReelsModeIdSelector
    {
        Dictionary<string, int> DefaultReelsModeIds { get; }
        Dictionary<string, int> IndependentReelsModeIds { get; }
        int GetDefaultReelsModeId(SpinResponseEx spinResponse);
        int GetIndependentReelsModeId(SpinResponseEx spinResponse);
        int GetActualReelsModeId(SpinResponseEx spinResponse);
    }
}
