/*
 * Supplies the icon to show at each enumeration index of each reel while reels spin, so that
 * multi-cell long icons are drawn as whole runs of numbered segments and the spin ends on the
 * required win icons. Icons come from, in order of precedence, win icons tied to an index by
 * SetMappedWinIndex, the per-reel override map, and the spun reel rows taken cyclically. GetNext
 * looks at a window of upcoming indices and, when a long icon appears there, writes its segments
 * into the override map, encoded as icon * 100 + segment number. Once every line of a reel has a
 * mapped win index, the override map is adjusted so that long win icons cut off at the top or
 * bottom edge continue outside the visible lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReelsEngine
{
    public class LongIconEnumerator : IIconEnumerator
    {
        private List<List<int>> spinedReels;
        private List<LongIcon> longIcons;
        /// <summary>
        /// One bit per line, set when that line's win index is mapped; compared with fullReelMask
        /// to tell when a reel has all its lines placed.
        /// </summary>
        private int[] reelMask;
        private int fullReelMask;
        protected int[][] _winTapes;
        /// <summary>
        /// Enumeration index at which each line's win icon appears; uint.MaxValue marks a line not
        /// yet mapped.
        /// </summary>
        protected uint[][] _mappedWinIndex;
        protected int reelCount;
        protected int lineCount;
        private readonly int _windowSize;
        /// <summary>
        /// Per-reel overrides from enumeration index to icon, taking precedence over the spun reels
        /// but not over mapped win icons.
        /// </summary>
        private readonly Dictionary<uint, int>[] _map;

        public LongIconEnumerator(int reelCount, int lineCount, List<LongIcon> longIcons)
        {
            this.reelMask = new int[reelCount];
            // With lineCount 3 this is 0b111 = 7, the value reelMask reaches when all three lines
            // are mapped.
            this.fullReelMask = (1 << lineCount) - 1;

            this.reelCount = reelCount;
            this.lineCount = lineCount;
            this.longIcons = longIcons;
            _winTapes = new int[reelCount][];
            _mappedWinIndex = new uint[reelCount][];
            for (int i = 0; i < reelCount; i++)
            {
                _winTapes[i] = new int[lineCount];
                _mappedWinIndex[i] = new uint[lineCount];
                for (int j = 0; j < lineCount; j++)
                {
                    _mappedWinIndex[i][j] = uint.MaxValue;
                }
            }
            // Largest long-icon length, used as the look-ahead window; LINQ Max throws if
            // longIcons is empty.
            _windowSize = longIcons.Select(longIcon => longIcon.Length).Max();
            _map = new Dictionary<uint, int>[reelCount];
            for (int i = 0; i < reelCount; i++)
            {
                _map[i] = new Dictionary<uint, int>();
            }
        }

        public virtual void SetInitialReels(List<List<int>> initialReels)
        {
            for (int reelIndex = 0; reelIndex < reelCount; ++reelIndex)
            {
                for (int line = 0; line < lineCount; ++line)
                {
                    uint enumerationIndex = (uint)(lineCount - line - 1);
                    if (!_map[reelIndex].ContainsKey(enumerationIndex))
                    {
                        int drawableId = initialReels[line][reelIndex];
                        _winTapes[reelIndex][line] = drawableId;
                        if (line != 0)
                        {
                            var longIcon = longIcons.FirstOrDefault(li => li.Icon == drawableId);
                            // Only the first cell of a long icon (the cell above holds a different
                            // icon) whose length runs past the bottom line is split into segments.
                            if (longIcon != null && initialReels[line - 1][reelIndex] != longIcon.Icon && line + longIcon.Length > lineCount)
                            {
                                for (int i = 0; i < longIcon.Length; i++)
                                {
                                    var l = line + i;
                                    if (l >= lineCount)
                                    {
                                        break;
                                    }
                                    enumerationIndex = (uint)(lineCount - l - 1);
                                    drawableId = longIcon.Icon * 100 + i + 1;
                                    _map[reelIndex][enumerationIndex] = drawableId;
                                    _winTapes[reelIndex][l] = drawableId;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            this.spinedReels = spinedReels;
        }

        public int GetNext(int reelIndex, uint enumerationIndex)
        {
            // The window must be mapped before the lookup so that a long icon starting at or above
            // this index is already encoded when it is returned.
            var window = GetIconsInWindow(reelIndex, enumerationIndex);
            MapLongIcons(reelIndex, window);
            var icon = GetNextInternal(reelIndex, enumerationIndex);
            return icon;
        }

        public int GetInitial(int reelIndex, uint enumerationId)
        {
            return GetNext(reelIndex, enumerationId);
        }

        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            _winTapes[reel] = tapes.ToArray();
        }

        public void SetWinIndex(int reel, int line, int winIndex)
        {
            _winTapes[reel][line] = winIndex;
        }

        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            reelMask[reel] |= 1 << line;
            _mappedWinIndex[reel][line] = enumerationId;

            if (_map[reel].ContainsKey(enumerationId))
            {
                var value = _map[reel][enumerationId];
                // Replaces a long-icon segment at a win position with a plain icon, then clears
                // the following segments downward while each one is the next number; e.g. with
                // 12:701, 11:702, 10:703, mapping index 12 replaces all three.
                _map[reel][enumerationId] = GetNearestNotLongIcon(reel, enumerationId + (uint)_windowSize);
                while (_map[reel].ContainsKey(--enumerationId) && _map[reel][enumerationId] == ++value)
                {
                    _map[reel][enumerationId] = GetNearestNotLongIcon(reel, enumerationId + (uint)_windowSize);
                }
            }

            // The mask is reset here so the next round of mappings for this reel starts empty.
            if (reelMask[reel] == fullReelMask)
            {
                reelMask[reel] = 0;
                CorrectLongWinIcons(reel);
            }
        }

        private int TryGetWinIcon(int reelIndex, uint enumerationIndex, out int icon)
        {
            icon = -1;
            // Linear search for the line whose win icon was placed at this index; returns -1 when
            // there is none.
            int index = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            if (index != -1)
                icon = _winTapes[reelIndex][index];
            return index;
        }

        private int GetNextInternal(int reelIndex, uint enumerationIndex)
        {
            // With no spun rows every index yields 0.
            if (spinedReels.Count > 0)
            {
                int result;
                if (TryGetWinIcon(reelIndex, enumerationIndex, out result) != -1)
                    return result;
                if (_map[reelIndex].TryGetValue(enumerationIndex, out result))
                    return result;

                // Indices wrap over the spun rows, which are indexed [row][reel].
                var spinedReelIndex = (int)(enumerationIndex % spinedReels.Count);
                if (reelIndex < spinedReels[spinedReelIndex].Count)
                    return spinedReels[spinedReelIndex][reelIndex];
            }
            return 0;
        }

        private List<KeyValuePair<uint, int>> GetIconsInWindow(int reelNum, uint curEnumerationIndex)
        {
            var window = new List<KeyValuePair<uint, int>>();
            // Inserting at the front leaves the highest index first: for index 10 and size 3 the
            // window is keyed 12, 11, 10.
            for (uint i = curEnumerationIndex; i < curEnumerationIndex + _windowSize; ++i)
            {
                window.Insert(0, new KeyValuePair<uint, int>(i, GetNextInternal(reelNum, i)));
            }
            return window;
        }

        /// <summary>
        /// Succeeds when the first Length entries, the highest indices, all hold the raw long icon.
        /// </summary>
        private bool CheckLongIcon(List<KeyValuePair<uint, int>> window, LongIcon longIcon)
        {
            bool success = true;
            for (int li = 0; li < longIcon.Length && success != false; ++li)
            {
                success = window[li].Value == longIcon.Icon;
            }
            return success;
        }

        private bool CheckAndCorrect(List<KeyValuePair<uint, int>> window, int reelIndex, LongIcon longIcon)
        {
            if (CheckLongIcon(window, longIcon))
                return true;

            // On a partial match whose lowest entry is the icon, the last Length entries are
            // forced to the icon, unless one of them is a mapped win position, which fails the
            // correction and leaves the window unchanged.
            int tmp = -1;
            var lastWindow = window.Last();
            bool success = lastWindow.Value == longIcon.Icon;
            var corrected = new List<KeyValuePair<uint, int>>(window);
            for (int li = 0; li < longIcon.Length && success != false; ++li)
            {
                if (TryGetWinIcon(reelIndex, corrected[corrected.Count - 1 - li].Key, out tmp) == -1)
                {
                    var lastValue = corrected[corrected.Count - 1 - li];
                    corrected[corrected.Count - 1 - li] = new KeyValuePair<uint, int>(lastValue.Key, longIcon.Icon);
                }
                else
                    success = false;
            }
            if (success)
            {
                window.Clear();
                window.AddRange(corrected);
            }
            return success;
        }

        private void MapLongIcons(int reelIndex, List<KeyValuePair<uint, int>> window)
        {
            int result = 0;
            foreach (var longIcon in longIcons)
            {
                // Only the first long icon that matches or can be corrected is mapped, because of
                // the break below.
                if (CheckAndCorrect(window, reelIndex, longIcon))
                {
                    for (int li = 0; li < longIcon.Length; ++li)
                    {
                        // Segment 1 goes to the highest index, the top cell, matching the
                        // numbering used by SetInitialReels.
                        _map[reelIndex][window[li].Key] = window[li].Value * 100 + li + 1;
                        var index = TryGetWinIcon(reelIndex, window[li].Key, out result);
                        if (index != -1)
                            _winTapes[reelIndex][index] = window[li].Value * 100 + li + 1;
                    }
                    break;
                }
            }
        }

        private bool IsLongIcon(int icon)
        {
            for (int i = 0; i < longIcons.Count; i++)
            {
                if (icon == longIcons[i].Icon)
                {
                    return true;
                }
            }
            return false;
        }

        private int GetNearestNotLongIcon(int reelIndex, uint enumerationIndex)
        {
            int result;
            do
            {
                // Walks upward through the spun rows until this reel holds an icon that is not a
                // raw long icon; does not return until such an icon is found.
                result = (int)(enumerationIndex % spinedReels.Count);
                ++enumerationIndex;
            }
            while (IsLongIcon(spinedReels[result][reelIndex]));
            return spinedReels[result][reelIndex];
        }

        private void CorrectLongWinIcons(int reel)
        {
            for (int i = 0; i < longIcons.Count; ++i)
            {
                // The top edge is handled before the bottom edge for each long icon in turn.
                CheckAndCorrectTailLongWinIcon(reel, longIcons[i]);
                CheckAndCorrectHeadLongWinIcon(reel, longIcons[i]);
            }
        }

        private void CheckAndCorrectHeadLongWinIcon(int reel, LongIcon longIcon)
        {
            int counter = 0;
            // Counts how many lines, from the bottom up, hold the raw long icon, at most
            // _windowSize.
            for (int i = lineCount - 1; i >= 0 && counter < _windowSize; ++counter, --i)
            {
                if (_winTapes[reel][i] != longIcon.Icon)
                {
                    break;
                }
            }
            if (counter > 0)
            {
                uint ii = _mappedWinIndex[reel][lineCount - 1];
                int result = 0;
                // Fills the Length - counter indices below the bottom line's index with the icon
                // so that the long icon continues past the visible lines.
                for (uint i = 0; i < longIcon.Length - counter; ++i)
                {
                    if (_map[reel].ContainsKey(ii - i - 1))
                    {
                        for (int li = 0; li < longIcons.Count; ++li)
                        {
                            if (_map[reel][ii - i - 1] == longIcons[li].Icon * 100 + 1)
                            {
                                // If a filled cell held the first segment of another long icon,
                                // the leftover cells below are counted: icon 5 of length 3 at
                                // ii-1..ii-3 with two cells filled gives 3 - 2 = 1, so ii-3 is
                                // replaced below.
                                result = longIcons[li].Length - (longIcon.Length - counter - (int)i);
                                break;
                            }
                        }
                    }
                    _map[reel][ii - i - 1] = longIcon.Icon;
                }
                if (result > 0)
                {
                    for (uint i = 0; i < result; ++i)
                    {
                        _map[reel][ii - (uint)(longIcon.Length - counter) - i - 1] = GetNearestNotLongIcon(reel, ii + i);
                    }
                }
            }
        }

        private void CheckAndCorrectTailLongWinIcon(int reel, LongIcon longIcon)
        {
            var counter = 0;
            // Counts matching lines from the top line downward.
            for (int i = 0; i < lineCount && counter < _windowSize; ++counter, ++i)
            {
                if (_winTapes[reel][i] != longIcon.Icon)
                {
                    break;
                }
            }
            if (counter > 0)
            {
                var ii = _mappedWinIndex[reel][0];

                // The icon is extended upward above the top line's index by the cells that are not
                // visible, e.g. length 3 with one visible cell fills ii+1 and ii+2.
                for (uint i = 0; i < longIcon.Length - counter; ++i)
                {
                    _map[reel][ii + i + 1] = longIcon.Icon;
                }
            }
        }
    }
}
