/*
 * Base for builders that turn nested integer lists of reel sets into a multi reel set.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public abstract class AbstractMultiReelSetBuilder : IFakeMultiReelSetBuilder
    {
        public abstract IFakeMultiReelSet Build(IReadOnlyList<IReadOnlyList<IReadOnlyList<int>>> source);
    }
}
