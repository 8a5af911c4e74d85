/*
 * Slot component that only stores map indexes and the coins-collection progressive index as
 * settable properties.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps {
    internal class MapResourceDataProvider : SlotComponentBase, IMapResourceDataProvider {
        public int[] AllMapIndexes { get; set; }
        public int CoinsCollectionProgressiveIndex { get; set; }
    }
}
