/*
 * Converts each integer reel into a FakeReel whose entries are 1x1 symbols of the default type,
 * and collects the reels into a FakeReelSet in source order.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders
{
    public class DefaultReelSetBuilder : AbstractReelSetBuilder
    {
        public override IFakeReelSet Build(IReadOnlyList<IReadOnlyList<int>> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), "Reels source can't be null!");
            }
            List<IFakeReel> reelSet = new List<IFakeReel>(source.Count);
            foreach (IReadOnlyList<int> reel in source)
            {
                reelSet.Add(ReelFromCollection(reel));
            }
            return new FakeReelSet(reelSet);
        }

        private FakeReel ReelFromCollection(IReadOnlyList<int> source)
        {
            var collectionLength = source.Count;
            var list = new List<ISymbolInfo>(collectionLength);
            foreach (int symbol in source)
            {
                list.Add(CreateDefault(symbol));
            }
            // The reel length becomes the unit capacity. Since every symbol is one unit tall,
            // ToList on the result gives back the source ids: for example, [4, 2, 9] stays [4, 2,
            // 9].
            return new FakeReel(list, collectionLength);
        }

        protected virtual ISymbolInfo CreateDefault(int id)
        {
            return new SymbolInfo(id, 1, 1, SymbolTypes.Default);
        }
    }
}
