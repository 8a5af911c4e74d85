/*
 * Holds per-engine results taken from a spin response: one array slot per engine for visible
 * reels, winning lines and an active flag, all sized from the config's EnginesCount.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineResponseHolderComponent : SlotComponentBase, IMultiEngineResponseHolder
    {
        public List<List<int>>[] SubViewReels { get; set; }
        public List<Line>[] SubWinLines { get; set; }

        public bool[] ActiveEnginesFromResponse { get; set; }

        /// <summary>
        /// Arrays are created once here with indices 0 to EnginesCount-1; list entries start null
        /// and flags start false until something fills them.
        /// </summary>
        public MultiEngineResponseHolderComponent(MultiEngineReelConfigComponent config)
        {
            SubViewReels = new List<List<int>>[config.EnginesCount];
            SubWinLines = new List<Line>[config.EnginesCount];
            ActiveEnginesFromResponse = new bool[config.EnginesCount];
        }
    }
}
