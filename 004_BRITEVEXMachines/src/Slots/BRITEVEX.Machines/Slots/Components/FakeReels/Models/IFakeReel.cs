/*
 * A mutable strip of symbol infos. It supports indexed get and set, insertion, removal by index or
 * predicate, bulk replacement and copying, and converts to an int array or list. RemoveAll returns
 * an int, as List<T>.RemoveAll returns the removed count.
 */
using System.Collections.Generic;
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public interface IFakeReel : IEnumerable<ISymbolInfo>
    {
        IFakeReel Copy();

        ISymbolInfo this[int index] { get; set; }

        int MaxSimpleUnitCount { get; }

        int Count { get; }

        void RemoveAt(int index);

        int RemoveAll(Predicate<ISymbolInfo> match);

        void Insert(int index, ISymbolInfo item);

        void SetRange(IEnumerable<ISymbolInfo> collection);

        int[] ToArray();

        List<int> ToList();
    }
}
