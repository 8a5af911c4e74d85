/*
 * Reel engine that is set up with items, an item count per round and a stop holder index. It is
 * started and stopped, then given final items and a stop position, and it steps item by item until
 * it reaches the stop items.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Reel.View {
    public interface IMachineReelEngine {
        void Initialize(IEnumerable<string> reelItems, int itemsCountPerRound, int stopHolderIndex);
        void Start();
        void Stop();
        void SetResult(IEnumerable<string> finalReelItems, int stopPosition, int loopItemsCountBeforeStop);
        string NextItem();
        bool IsReachStopItems();
    }
}
