/*
 * Grid of fake reels: index a reel, or a symbol by [reel, symbol], copy it, and convert to jagged
 * arrays or nested lists.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public interface IFakeReelSet : IEnumerable<IFakeReel>
    {
        IFakeReelSet Copy();

        ISymbolInfo this[int reel, int symbol] { get; set; }

        IFakeReel this[int reel] { get; }

        int Count { get; }

        int[][] ToArray();

        List<List<int>> ToList();
    }
}
