/*
 * Builds a multi reel set by passing each inner reel-set source, in order, to the single reel set
 * builder given at construction and then wrapping the results.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public class DefaultMultiReelSetBuilder<T> : AbstractMultiReelSetBuilder
        where T : AbstractReelSetBuilder
    {
        private readonly T _builder;
        public DefaultMultiReelSetBuilder(T reelSetBuilder)
        {
            _builder = reelSetBuilder;
        }
        public override IFakeMultiReelSet Build(IReadOnlyList<IReadOnlyList<IReadOnlyList<int>>> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), "MultiReels source can't be null!");
            }
            // Output order matches source order. An empty source gives an empty multi set, and a
            // null inner entry is passed to the inner builder as it is.
            var reelList = new List<IFakeReelSet>(source.Count);
            foreach (var sourceReelSet in source)
            {
                reelList.Add(_builder.Build(sourceReelSet));
            }
            return new FakeMultiReelSet(reelList);
        }
    }
}
