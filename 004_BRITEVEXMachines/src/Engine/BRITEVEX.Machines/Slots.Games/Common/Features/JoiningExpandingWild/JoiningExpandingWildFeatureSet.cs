/*
 * Wires the expanding wild feature together. A reel icon detector fires when the configured icon
 * indexes appear, the data builder turns those icons into wild infos, and the action source
 * animates them. The same icon indexes serve as both the detector's trigger set and the builder's
 * wild ids. The optional arguments default to no position remap, a single shared holder and shared
 * render nodes.
 */
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureSet : FeatureSetBase {
        private readonly Dictionary<int, int> _wildLongIconRelation;
        private readonly int[] _iconIndexes;
        private readonly int _countReelsForCorrectPosition;
        private readonly int[] _gameFieldsStartPositions;
        private readonly bool _useSeparateHolders;
        private readonly bool _isUniqueIconForGameField;
        private readonly List<JoiningExpandingWildFeatureConfig> _extendedWildLongIconRelationConfig;
        /// <summary>
        /// Feature identifier returned to the base class.
        /// </summary>
        public override string Id => "Expanding Wild";

        public JoiningExpandingWildFeatureSet(
            Dictionary<int, int> wildLongIconRelation, int[] iconIndexes, bool useSeparateHolders = false,
            int countReelsForCorrectPosition = 0, int[] gameFieldsStartPositions = null,
            bool isUniqueIconForGameField = false, List<JoiningExpandingWildFeatureConfig> extendedConfig = null) {
            _wildLongIconRelation = wildLongIconRelation;
            _iconIndexes = iconIndexes;
            _countReelsForCorrectPosition = countReelsForCorrectPosition;
            _gameFieldsStartPositions = gameFieldsStartPositions;
            _useSeparateHolders = useSeparateHolders;
            _isUniqueIconForGameField = isUniqueIconForGameField;
            _extendedWildLongIconRelationConfig = extendedConfig;
        }

        protected override FeatureDetectorBase CreateFeatureDetector() {
            // Only one detector sits in the composite, so AllReturnTrue reduces to that detector's
            // own result.
            return new CompositeFeatureDetector(
                    new FeatureDetectorBase[] { new ReelsIconIndexFeatureDetector(_iconIndexes) },
                    ConditionMode.AllReturnTrue
                );
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder() {
            // The same icon indexes that trigger detection are the wild ids the builder collects
            // stacks for.
            return new JoiningExpandingWildFeatureDataBuilder(_iconIndexes, _wildLongIconRelation, _extendedWildLongIconRelationConfig);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource() {
            // A countReelsForCorrectPosition of 0 makes the null default for
            // gameFieldsStartPositions unused, because positions are then never remapped.
            return new JoiningExpandingWildFeatureActionSource(_countReelsForCorrectPosition, _gameFieldsStartPositions, _useSeparateHolders, _isUniqueIconForGameField);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor() {
            // Must match the scene path loaded in the action source, so the monitored resource is
            // the one that gets attached and disposed.
            return new SimpleResourceMonitor("slot/popups/expandingWild/scene.object");
        }
    }
}
