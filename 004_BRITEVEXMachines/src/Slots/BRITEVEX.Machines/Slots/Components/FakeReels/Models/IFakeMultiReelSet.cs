/*
 * Indexed, countable, enumerable group of fake reel sets, with a Copy.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public interface IFakeMultiReelSet : IEnumerable<IFakeReelSet>
    {
        IFakeMultiReelSet Copy();

        IFakeReelSet this[int index] { get; }

        int Count { get; }
    }
}
