/*
 * Holds per-game-field overrides for picking a wild icon id; when GameFields contains a stack's
 * game field, the data builder looks up ExpandingWildConfig by stack height.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureConfig {
        public readonly int RegularWildIconIndex;
        public readonly int[] ExpandingWilds;
        public readonly int[] GameFields;
        public readonly Dictionary<int, int> ExpandingWildConfig;

        public JoiningExpandingWildFeatureConfig(
            int regularWildIconIndex, int[] expandingWilds, int[] gameFields,
            Dictionary<int, int> expandingWildConfig) {
            RegularWildIconIndex = regularWildIconIndex;
            ExpandingWilds = expandingWilds;
            GameFields = gameFields;
            ExpandingWildConfig = expandingWildConfig;
        }
    }
}
