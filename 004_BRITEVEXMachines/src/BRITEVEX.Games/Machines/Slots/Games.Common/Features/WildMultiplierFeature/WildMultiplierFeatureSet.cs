/*
 * Assembles the wild-multiplier feature from a detector, a data builder and an action source. The
 * same icon id is passed to all three. So the id that triggers the feature is also the id whose
 * cells are collected, and the draw id written back to those cells on the chosen game field.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildMultiplierFeature
{
    public class WildMultiplierFeatureSet : FeatureSetBase
    {
        private readonly int _gameFieldIndex;
        private readonly int _wildMultiplierId;

        public WildMultiplierFeatureSet(string featureId, int gameFieldIndex, int wildMultiplierId)
        {
            Id = featureId;
            _gameFieldIndex = gameFieldIndex;
            _wildMultiplierId = wildMultiplierId;
        }

        public override string Id { get; }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new WildMultiplierFeatureDetector(_wildMultiplierId);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new WildMultiplierFeatureDataBuilder(_wildMultiplierId);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new WildMultiplierActionSource(_gameFieldIndex, _wildMultiplierId);
        }
    }
}
