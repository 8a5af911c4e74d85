/*
 * Groups reels into a set that can be addressed by reel index, or by reel and symbol position.
 * Copy makes a deep copy by copying each reel. ToArray and ToList flatten every reel through its
 * own conversion, giving one row of ids per reel.
 */
using System.Collections;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public class FakeReelSet : IFakeReelSet
    {
        private readonly List<IFakeReel> _reelSet;

        public FakeReelSet(List<IFakeReel> reelSet)
        {
            _reelSet = reelSet;
        }

        public int Count => _reelSet?.Count ?? 0;

        /// <summary>
        /// Returns null when the wrapped list is null. Otherwise each reel is copied through its
        /// own Copy.
        /// </summary>
        public IFakeReelSet Copy()
        {
            FakeReelSet reelSet = null;
            if (_reelSet != null)
            {
                List<IFakeReel> listCopy = new List<IFakeReel>(_reelSet.Count);
                foreach (IFakeReel reel in _reelSet)
                {
                    listCopy.Add(reel.Copy());
                }
                reelSet = new FakeReelSet(listCopy);
            }
            return reelSet;
        }

        /// <summary>
        /// The symbol index counts strip entries, not unit positions: if entry 0 is a two-unit
        /// symbol, index 1 is the next symbol, not its second unit.
        /// </summary>
        public ISymbolInfo this[int reel, int symbol]
        {
            get { return _reelSet[reel][symbol]; }
            set { _reelSet[reel][symbol] = value; }
        }

        public IFakeReel this[int reel]
        {
            get { return _reelSet[reel]; }
        }


        public int[][] ToArray()
        {
            int[][] arrayFull = new int[_reelSet.Count][];
            for (int i = 0; i < _reelSet.Count; i++)
            {
                arrayFull[i] = _reelSet[i].ToArray();
            }
            return arrayFull;
        }

        public List<List<int>> ToList()
        {
            List<List<int>> listFull = new List<List<int>>(_reelSet.Count);
            foreach (IFakeReel reel in _reelSet)
            {
                listFull.Add(reel.ToList());
            }
            return listFull;
        }

        public IEnumerator<IFakeReel> GetEnumerator()
        {
            return _reelSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
