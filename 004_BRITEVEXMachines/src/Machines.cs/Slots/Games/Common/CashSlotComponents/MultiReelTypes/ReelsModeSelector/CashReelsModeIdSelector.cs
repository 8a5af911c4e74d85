/*
 * Maps a spin response to an engine mode id. It chooses between a default table and an independent
 * table, and within each table it picks "freespins" or "regular" by whether the next spin is a
 * free spin.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector
{
    public class CashReelsModeIdSelector : ICashReelsModeIdSelector
    {
        public Dictionary<string, int> DefaultReelsModeIds { get; }
        
        public Dictionary<string, int> IndependentReelsModeIds { get; }
        
        public CashReelsModeIdSelector(Dictionary<string, int> defaultReelsModeIds, Dictionary<string, int> independentReelsModeIds)
        {
            DefaultReelsModeIds = defaultReelsModeIds;
            IndependentReelsModeIds = independentReelsModeIds;
        }

        public int GetDefaultReelsModeId(SpinResponseEx spinResponse)
        {
            var reelsMode = spinResponse.Spin.NextSpinWillBeFreeSpin ? "freespins" : "regular";
            // The dictionary indexer throws KeyNotFoundException if the table lacks the chosen
            // key.
            return DefaultReelsModeIds[reelsMode];
        }
        
        public int GetIndependentReelsModeId(SpinResponseEx spinResponse)
        {
            var reelsMode = spinResponse.Spin.NextSpinWillBeFreeSpin ? "freespins" : "regular";
            return IndependentReelsModeIds[reelsMode];
        }
        public int GetActualReelsModeId(SpinResponseEx spinResponse)
        {
            // A pending respin selects the independent table; otherwise the default table is used.
            return spinResponse.Respin.NextSpinWillBeRespin ? GetIndependentReelsModeId(spinResponse) : GetDefaultReelsModeId(spinResponse);
        }
    }
}
