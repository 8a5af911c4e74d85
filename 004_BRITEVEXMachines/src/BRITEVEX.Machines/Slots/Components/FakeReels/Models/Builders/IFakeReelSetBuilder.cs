using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    /// <summary>
    /// Builds a fake reel set from its reel strips (one list of icon ids per reel).
    /// </summary>
    public interface IFakeReelSetBuilder
    {
        IFakeReelSet Build(IReadOnlyList<IReadOnlyList<int>> source);
    }
}
