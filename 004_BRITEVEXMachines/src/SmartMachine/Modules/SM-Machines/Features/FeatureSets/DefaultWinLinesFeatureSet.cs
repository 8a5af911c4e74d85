/*
 * Wires the win lines feature set from a WinLinesFeatureDetector, a WinLinesDataBuilder and a
 * DefaultWinLinesFeatureActionSource. The action source receives the special-sound and tall icon
 * arrays given to the constructor. Each factory method returns a fresh instance on every call.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class DefaultWinLinesFeatureSet : FeatureSetBase
    {
        private readonly int[] _specialIconsWithSound;
        private readonly int[] _tallIcons;

        public override string Id => "Win Lines";

        public DefaultWinLinesFeatureSet(int[] specialIconsWithSound, int[] tallIcons)
        {
            _specialIconsWithSound = specialIconsWithSound;
            _tallIcons = tallIcons;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new WinLinesFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new WinLinesDataBuilder();
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new DefaultWinLinesFeatureActionSource(_specialIconsWithSound, _tallIcons);
        }
    }
}
