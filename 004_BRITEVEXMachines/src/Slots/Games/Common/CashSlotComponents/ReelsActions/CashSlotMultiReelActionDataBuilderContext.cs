/*
 * Holds the wild-replacement settings that the multi-reel data builder reads when it swaps joining
 * expanding wilds for regular wilds on stop.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ReelsActions
{
    public class CashSlotMultiReelActionDataBuilderContext
    {
        public readonly bool HasJoiningExpandingWild;
        public readonly int SingleWildIconId;
        
        public readonly int[] JoiningExpandingWilds;
        /// <summary>
        /// When non-null, these per-config lists take precedence over JoiningExpandingWilds and
        /// SingleWildIconId.
        /// </summary>
        public readonly List<JoiningExpandingWildFeatureConfig> JoiningExpandingWildConfigs;

        /// <summary>
        /// HasJoiningExpandingWild defaults to true and the config list to null, so the flat id
        /// array is used unless configs are given.
        /// </summary>
        public CashSlotMultiReelActionDataBuilderContext(int singleWildIconId, int[] joiningExpandingWilds, bool hasJoiningExpandingWild = true, List<JoiningExpandingWildFeatureConfig> joiningExpandingWildFeatureConfig = null)
        {
            SingleWildIconId = singleWildIconId;
            JoiningExpandingWilds = joiningExpandingWilds;
            HasJoiningExpandingWild = hasJoiningExpandingWild;
            JoiningExpandingWildConfigs = joiningExpandingWildFeatureConfig;
        }
    }
}
