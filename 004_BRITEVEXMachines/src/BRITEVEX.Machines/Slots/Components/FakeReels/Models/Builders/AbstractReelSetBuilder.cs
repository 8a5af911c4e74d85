/*
 * Base for builders that turn a list of integer reels into a reel set.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public abstract class AbstractReelSetBuilder : IFakeReelSetBuilder
    {
        public abstract IFakeReelSet Build(IReadOnlyList<IReadOnlyList<int>> source);
    }
}
