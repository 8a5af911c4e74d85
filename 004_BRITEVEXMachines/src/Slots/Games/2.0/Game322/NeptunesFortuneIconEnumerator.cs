/*
 * Icon enumerator that stretches stacked icons past the ends of each reel's win tape. SetWinTapes
 * records, per reel, whether the first or last tape icon is one of the stacked icons. GetNext then
 * returns the first-icon stack for entities near the mapped win index. SetMappedWinIndex writes
 * the last-icon stack through the SymbolPlacementSystem once and then clears it.
 * SymbolPlacementSystem must be set before SetMappedWinIndex runs for a reel that has such a
 * stack.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    class NeptunesFortuneIconEnumerator : DefaultIconEnumerator, ISymbolPlacementSystemAware
    {
        /// <summary>
        /// Index holds the stacked icon ID, with 0 meaning no stack. Count is how many tape entries
        /// are not that icon.
        /// </summary>
        private struct StackInfo
        {
            public int Index;
            public int Count;
        }

        private readonly int[] _stackedIcons;
        private readonly StackInfo[] _aboveStack;
        private readonly StackInfo[] _underStack;

        public SymbolPlacementSystem SymbolPlacementSystem { get; set; }

        public NeptunesFortuneIconEnumerator(int reelCount, int lineCount, int[] stackedIcons) : base(reelCount, lineCount)
        {
            _stackedIcons = stackedIcons;
            _aboveStack = new StackInfo[reelCount];
            _underStack = new StackInfo[reelCount];
        }

        public override int GetNext(int reel, uint entityEnumerationIndex)
        {
            // Entities with an offset from the reel's first mapped win index of at most Count get
            // the stacked icon. For example, with a mapped index of 100 and Count 2, entities
            // 100–102 do.
            if (_aboveStack[reel].Index > 0 &&
                (entityEnumerationIndex - _mappedWinIndex[reel][0]) <= (ulong)_aboveStack[reel].Count)
            {
                return _aboveStack[reel].Index;
            }
           
            return base.GetNext(reel, entityEnumerationIndex);
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // The tapes are materialized once, so they are enumerated only once. The first and
            // last entries are read, so the tape must not be empty.
            var tapeArray = tapes as int[] ?? tapes.ToArray();
            base.SetWinTapes(reel, tapeArray);

            _aboveStack[reel] = GetStackInfo(tapeArray, tapeArray[0]);
            _underStack[reel] = GetStackInfo(tapeArray, tapeArray[tapeArray.Length - 1]);
        }

        private StackInfo GetStackInfo(ICollection<int> icons, int icon)
        {
            if (!_stackedIcons.Contains(icon))
            {
                return new StackInfo();
            }

            // For the tape [7, 7, 3] with 7 stacked, Count is 3 − 2 = 1.
            return new StackInfo {Count = icons.Count - icons.Count(x => x == icon), Index = icon};
        }

        public override void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            base.SetMappedWinIndex(reel, line, enumerationId);

            // The Index > 0 test means a stacked icon ID of 0 is treated as no stack.
            if (_underStack[reel].Index > 0)
            {
                var index = enumerationId - (_lineCount - line);
                for (var i = 0; i < _underStack[reel].Count; i++)
                {
                    SymbolPlacementSystem.SetDrawableId(_underStack[reel].Index, reel, (uint)(index - i));
                }

                // The stack is cleared so that it is written only once per win tape.
                _underStack[reel] = new StackInfo();
            }
        }
    }
}
