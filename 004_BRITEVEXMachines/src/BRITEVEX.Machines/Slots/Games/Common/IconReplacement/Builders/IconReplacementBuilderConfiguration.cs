/*
 * Immutable rule for one replacement: which icon ids on which reel engine are swapped to one
 * target icon id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Builders {
    public class IconReplacementBuilderConfiguration {
        public readonly int ReelEngineId;
        public readonly IReadOnlyList<int> SourceIcons;
        public readonly int TargetIcon;

        public IconReplacementBuilderConfiguration(int reelEngineId, IReadOnlyList<int> sourceIcons, int targetIcon) {
            ReelEngineId = reelEngineId;
            SourceIcons = sourceIcons;
            TargetIcon = targetIcon;
        }
    }
}
