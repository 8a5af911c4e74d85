/*
 * Wraps a list of reel sets and provides indexed access, enumeration and a deep copy that copies
 * each reel set in turn.
 */
using System.Collections;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public class FakeMultiReelSet : IFakeMultiReelSet
    {
        private readonly List<IFakeReelSet> _multiReelSet;
        public FakeMultiReelSet(List<IFakeReelSet> multiReelSet)
        {
            _multiReelSet = multiReelSet;
        }

        /// <summary>
        /// Returns null, not an empty set, when the wrapped list is null. Otherwise each reel set
        /// is copied through its own Copy, so the result shares no reel set instances with this
        /// one.
        /// </summary>
        public IFakeMultiReelSet Copy()
        {
            FakeMultiReelSet multiReelSet = null;
            if (_multiReelSet != null)
            {
                List<IFakeReelSet> listCopy = new List<IFakeReelSet>(_multiReelSet.Count);
                foreach (IFakeReelSet reelSet in _multiReelSet)
                {
                    listCopy.Add(reelSet.Copy());
                }
                multiReelSet = new FakeMultiReelSet(listCopy);
            }
            return multiReelSet;
        }

        public int Count => _multiReelSet?.Count ?? 0;

        public IFakeReelSet this[int index]
        {
            get { return _multiReelSet[index]; }
        }

        public IEnumerator<IFakeReelSet> GetEnumerator()
        {
            return _multiReelSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

}
