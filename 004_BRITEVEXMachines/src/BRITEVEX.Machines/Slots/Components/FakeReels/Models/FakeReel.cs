/*
 * Models one reel as a mutable strip of symbol infos, where each symbol can span several unit
 * positions according to its Height. The indexer, SetRange, Insert and the remove methods edit the
 * strip in place. ToList and ToArray flatten the strip into exactly MaxSimpleUnitCount ids: each
 * symbol's units get its id, and unused positions stay at -1. Copy builds a separate strip by
 * copying each symbol.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public class FakeReel : IFakeReel
    {
        private readonly List<ISymbolInfo> _strip;
        private readonly int _maxSimpleUnitCount;

        /// <summary>
        /// When useCopy is false the list is held by reference, so later changes made by the caller
        /// show up in this reel, and changes made here show up for the caller.
        /// </summary>
        public FakeReel(List<ISymbolInfo> strip, int maxSimpleUnitCount, bool useCopy = false)
        {
            _strip = useCopy ? CopyStrip(strip) : strip;
            _maxSimpleUnitCount = maxSimpleUnitCount;
        }

        public int MaxSimpleUnitCount
        {
            get { return _maxSimpleUnitCount; }
        }

        public int Count => _strip?.Count ?? 0;

        public IFakeReel Copy()
        {
            return new FakeReel(_strip, _maxSimpleUnitCount, true);
        }

        private static List<ISymbolInfo> CopyStrip(IReadOnlyCollection<ISymbolInfo> strip)
        {
            List<ISymbolInfo> s = null;
            if (strip != null)
            {
                s = new List<ISymbolInfo>(strip.Count);
                foreach (ISymbolInfo symbol in strip)
                {
                    // Symbols are copied one by one through ISymbolInfo.Copy instead of being
                    // shared by reference.
                    s.Add(symbol.Copy());
                }
            }
            return s;
        }


        public ISymbolInfo this[int index]
        {
            get { return _strip[index]; }
            set { _strip[index] = value; }
        }

        public void SetRange(IEnumerable<ISymbolInfo> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection), "FakeReel. SetRange collection can not be null");
            }
            _strip.Clear();
            _strip.AddRange(collection);
        }

        public int[] ToArray()
        {
            return ToList().ToArray();
        }

        /// <summary>
        /// Worked example: with capacity 5 and a strip of ids 3, 7, 4 with heights 1, 2, 1, the
        /// result is [3, 7, 7, 4, -1]. If the heights add up to more than MaxSimpleUnitCount, an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public List<int> ToList()
        {
            List<int> intList = new List<int>(_maxSimpleUnitCount);
            // Capacity equals _maxSimpleUnitCount here, so this loop fills every position with -1,
            // which lets FillFromPosition write by index.
            for (int i = 0; i < intList.Capacity; i++)
            {
                intList.Add(-1);
            }
            return FillCollection(intList);
        }

        private List<int> FillCollection(List<int> target)
        {
            int nextPosition = 0;
            foreach (ISymbolInfo symbol in _strip)
            {
                nextPosition = FillFromPosition(target, nextPosition, symbol);
            }
            return target;
        }

        private int FillFromPosition(List<int> target, int pos, ISymbolInfo symbol)
        {
            int nextPosition = pos + symbol.Height;
            for (int i = pos; i < nextPosition; i++)
            {
                if (i == _maxSimpleUnitCount)
                {
                    throw new IndexOutOfRangeException("FakeReel. FillCollcectionFromPosition common SYmbols length on reel more then _maxSimpleUnitCount");
                }
                target[i] = symbol.Id;
            }
            return nextPosition;
        }

        public void RemoveAt(int index)
        {
            _strip.RemoveAt(index);
        }

        public int RemoveAll(Predicate<ISymbolInfo> match)
        {
            return _strip.RemoveAll(match);
        }

        public void Insert(int index, ISymbolInfo item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "FakeReel. Inserted value can not be null");
            }
            // An index outside 0..Count is ignored without an exception, and an index equal to
            // Count appends the item at the end.
            if (index >= 0 && index <= _strip.Count)
            {
                _strip.Insert(index, item);
            }
        }

        public IEnumerator<ISymbolInfo> GetEnumerator()
        {
            return _strip.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
