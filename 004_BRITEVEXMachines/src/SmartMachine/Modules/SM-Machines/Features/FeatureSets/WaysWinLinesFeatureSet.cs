/*
 * Reuses DefaultWinLinesFeatureSet, passing null for both of its constructor arguments, and
 * replaces only the data builder with the ways-based one.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class WaysWinLinesFeatureSet : DefaultWinLinesFeatureSet
    {
        public WaysWinLinesFeatureSet() : base(null, null)
        {
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new WaysWinLinesFeatureDataBuilder();
        }
    }
}
