/*
 * Registers the maps feature under MapsConstants.MapsFeatureId by supplying its three parts. These
 * are a default detector, a MapsDataBuilder over the map indexes and activity detector, and a
 * MapsActionSource given the timing context.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using JetBrains.Annotations;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsFeatureSet : FeatureSetBase
    {
        public override string Id => MapsConstants.MapsFeatureId;

        private readonly int[] _allMapIndexes;
        private readonly IMapActivity _detector;
        private readonly MapsContext _context;

        public MapsFeatureSet([NotNull] int[] allMapIndexes, [NotNull] IMapActivity detector, MapsContext context)
        {
            _allMapIndexes = allMapIndexes;
            _detector = detector;
            _context = context;
        }

        /// <summary>
        /// Each factory builds a new object on every call from the fields set in the constructor.
        /// </summary>
        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new DefaultFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new MapsDataBuilder(_allMapIndexes, _detector);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new MapsActionSource(_context);
        }
    }
}
