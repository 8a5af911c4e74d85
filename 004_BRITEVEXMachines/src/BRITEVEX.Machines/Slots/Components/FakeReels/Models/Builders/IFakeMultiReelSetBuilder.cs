/*
 * Contract for building a fake multi reel set from three nested levels of integer lists.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public interface IFakeMultiReelSetBuilder
    {
        IFakeMultiReelSet Build(IReadOnlyList<IReadOnlyList<IReadOnlyList<int>>> source);
    }
}
