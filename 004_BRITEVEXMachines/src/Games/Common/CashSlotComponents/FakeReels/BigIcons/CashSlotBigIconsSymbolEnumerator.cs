/*
 * Supplies symbol ids for reels that hold a big icon spanning several cells. Each id comes from a
 * win tape when the position is mapped as a win, and otherwise from the spun reel at a per-reel
 * accumulated offset. When symbols are remapped, the offset grows just far enough to skip -1
 * entries in the spun reel. The reel is then flagged so that its next GetNext call redraws the
 * preceding entities with the new offset. Win tapes are filtered so a big-icon id survives only at
 * the configured big-icon cell. While OnStart is true, remapping does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels.BigIcons
{
    internal class CashSlotBigIconsSymbolEnumerator : SymbolEnumerator
    {
        public CashSlotBigIconsContext CashSlotsBigIconsContext;

        /// <summary>
        /// AccumulationShift holds one offset per reel, added to the enumeration index when reading
        /// SpinedReels. _accumulationNeedShift marks reels whose drawn entities must be refreshed
        /// after that offset changes.
        /// </summary>
        public int[] AccumulationShift;
        /// <summary>
        /// Starts true, so MapWinSymbols is a no-op until the owner sets it to false.
        /// </summary>
        public bool OnStart = true;
        private readonly bool[] _accumulationNeedShift;

        public CashSlotBigIconsSymbolEnumerator(
            int reelCount,
            int lineCount,
            IEnumerable<Symbol> symbols,
            Func<int, int> correctFunction,
            int[][] symbolReels = null,
            bool extendedBottomCorrection = false)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels, extendedBottomCorrection)
        {
            AccumulationShift = new int[reelCount];
            _accumulationNeedShift = new bool[reelCount];
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            // FindIndex returns -1 when this enumeration index is not a mapped win position.
            var indexOfWin = Array.FindIndex(MappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            if (_accumulationNeedShift[reelIndex])
            {
                // The flag is cleared before the loop so that the recursive GetNext calls below do
                // not enter this block again.
                _accumulationNeedShift[reelIndex] = false;
                // Walks back from the cached enumeration index over AmountEntityForShift entries
                // and sets each drawable id from the updated offset.
                for (int i = 0; i < CashSlotsBigIconsContext.AmountEntityForShift; i++)
                {
                    var correctedIndex = (uint)(EnumerationCache[reelIndex] - i);
                    SymbolPlacementSystem.SetDrawableId(GetNext(reelIndex, correctedIndex), reelIndex, correctedIndex);
                }
            }

            if (indexOfWin != -1)
            {
                return WinTapes[reelIndex][indexOfWin];
            }

            var index = GetLineIndex(reelIndex, enumerationIndex, 0, AccumulationShift[reelIndex]);
            
            return SpinedReels[reelIndex][index];
        }

        public void SetDrawableIdToEntities(int reelIndex, IEntityCache entityCache, Engine entitiesEngine)
        {
            // Every entity cached for the reel gets its drawable id recomputed from its own
            // EnumerationIndex component.
            var entities = entityCache[reelIndex];
            var drawableIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            foreach (var entity in entities)
            {
                var enumerationIndex = entity.Get<uint>(entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex));
                var id = GetNext(reelIndex, enumerationIndex);
                entity.Set(drawableIndex, id);
            }
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Big-icon ids are filtered out of the tape before the base stores it.
            base.SetWinTapes(reel, CorrectWinTapes(reel, tapes));
        }

        protected override bool IsNeedCorrecting(uint enumerationIndex, int reelIndex)
        {
            // Always false, so the base correction step is never applied for this enumerator.
            return false;
        }

        protected override void MapWinSymbols(int reelIndex)
        {
            if (OnStart)
            {
                return;
            }

            // The extra shift is computed from the current offset and cached index. It is added to
            // the stored offset, and the reel is then flagged for redraw.
            AccumulationShift[reelIndex] += CorrectShift(reelIndex, AccumulationShift[reelIndex], EnumerationCache[reelIndex]);
            _accumulationNeedShift[reelIndex] = true;
        }

        /// <summary>
        /// Public entry point for the owning component, because MapWinSymbols is protected.
        /// </summary>
        public void MapSymbols(int reelIndex)
        {
            MapWinSymbols(reelIndex);
        }

        private IEnumerable<int> CorrectWinTapes(int reel, IEnumerable<int> tapes)
        {
            int[] mappedTape = tapes.ToArray();

            for (int i = 0; i < mappedTape.Count(); i++)
            {
                if (reel != CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex || i != CashSlotsBigIconsContext.BigIconPositionInViewReel.LineIndex)
                {
                    if (CashSlotsBigIconsContext.BigIconsIndexes.IndexOf(mappedTape[i]) != -1)
                    {
                        mappedTape[i] = -1;
                    }
                }
            }

            return mappedTape;
        }

        private int CorrectShift(int reelIndex, int shift, uint enumerationIndex)
        {
            int lineIndex;

            // The check offset is the distance from the first mapped win index plus the current
            // accumulated shift.
            int shiftForCheck = (int)(enumerationIndex - MappedWinIndex[reelIndex][0]) + shift;

            int correctShift = 0;

            lineIndex = GetLineIndex(reelIndex, enumerationIndex, shiftForCheck, 0);

            // Increments the correction until the spun reel holds something other than -1 at that
            // position. The reel must contain at least one entry that is not -1 for this loop to
            // end.
            while (SpinedReels[reelIndex][lineIndex] == -1)
            {
                correctShift++;
                lineIndex = GetLineIndex(reelIndex, enumerationIndex, shiftForCheck, correctShift);
            }

            return correctShift;
        }

        private int GetLineIndex(int reelIndex, uint enumerationIndex, int shiftForCheck, int correctShift)
        {
            // The sum can be negative, and C# % keeps the sign of the dividend. Example: index 2,
            // offsets -5 and 0, length 10 gives -3 % 10 = -3, which the branch below turns into 7.
            // A single addition is enough because the remainder is always greater than -Length.
            int lineIndex = (int)((enumerationIndex + shiftForCheck + correctShift) % SpinedReels[reelIndex].Length);

            if (lineIndex < 0)
            {
                lineIndex = SpinedReels[reelIndex].Length + lineIndex;
            }

            return lineIndex;
        }
    }
}
