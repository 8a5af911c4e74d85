using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    /// <summary>
    /// Builds the fake reel sets of a machine with several reel engines: one reel set (one list of icon ids per reel)
    /// for each engine.
    /// </summary>
    public interface IFakeMultiReelSetBuilder
    {
        IFakeMultiReelSet Build(IReadOnlyList<IReadOnlyList<IReadOnlyList<int>>> source);
    }
}
