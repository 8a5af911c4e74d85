/*
 * Contract for building a fake reel set from a list of integer lists.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public interface IFakeReelSetBuilder
    {
        IFakeReelSet Build(IReadOnlyList<IReadOnlyList<int>> source);
    }
}
