/*
 * Keeps tall icons consistent on fake reels as icons are enumerated one position at a time per
 * reel. A tall icon is a run of tail markers (-1) followed by a head id from the heights map.
 * Patch looks back through a reel's saved history and counts the tail run just before the current
 * position. It then swaps the incoming id for a tail, for a head whose height is the run length
 * plus one, or for a correct-function replacement. Patch reads only what SaveIcon stored, so
 * positions must be saved one by one for the look-back to work, and ClearHistory trims old
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Patcher
{
    public class IconPatcher
    {
        /// <summary>
        /// Classifies an id as the tail marker, a key of the heights map (a tall head), or anything
        /// else.
        /// </summary>
        private enum IconType
        {
            TallHead,
            Tail,
            Regular
        }

        private enum TailType
        {
            None, // без хвоста
            TooShort, // хвост менее необходимой высоты
            Normal, // обычный хвост
            Maximum // хвост максимально возможной высоты
        }

        private const int HeadHeight = 1;
        /// <summary>
        /// Marker id for the cells of a tall icon other than its head; a run of these before a head
        /// gives the head's height minus one.
        /// </summary>
        private const int TailIcon = -1;
        /// <summary>
        /// Next(2) == 0 gives an even chance between head and tail in GetRandomHeadOrTail.
        /// </summary>
        private const int RandomBase = 2;

        private readonly Dictionary<int, int> _iconHeights;
        private readonly int _maxHeight;
        private readonly int[] _allLength;
        private readonly Func<int, int> _correctFunction;
        /// <summary>
        /// Optional head chooser taking height and reel; when null, GetRandomHead picks one.
        /// </summary>
        private Func<int, int , int> _getHeadFunc;
        private readonly Random _random;
        /// <summary>
        /// Set by Patch before GetTailType and GetCurrentIconHeigth read it, so those two give
        /// meaningful results only inside a Patch call.
        /// </summary>
        private int _tailLength;
        /// <summary>
        /// One map per reel from enumeration index to the id saved at it.
        /// </summary>
        private readonly Dictionary<uint, int>[] _iconsHistory;

        public IconPatcher(int reelCount, Dictionary<int, int> iconHeights, Func<int, int> correctFunction, Random random, Func<int, int, int> getHeadFunc = null)
        {
            _iconHeights = iconHeights;
            _maxHeight = iconHeights.Max(i => i.Value);
            _correctFunction = correctFunction;
            // Heights that at least one head has; a run is Normal when its length plus one is
            // among them.
            _allLength = iconHeights.Values.Distinct().ToArray();
            _iconsHistory = new Dictionary<uint, int>[reelCount];
            for (var i = 0; i < reelCount; i++)
            {
                _iconsHistory[i] = new Dictionary<uint, int>();
            }
            _random = random;
            _getHeadFunc = getHeadFunc;
        }

        /// <summary>
        /// Per reel, keeps only entries within _maxHeight of the highest saved index, which is as
        /// far back as Patch looks. The comparison is done in long, so if the highest index is
        /// below _maxHeight everything is kept. Keys.Max throws on an empty reel map, so each reel
        /// needs at least one saved icon first.
        /// </summary>
        public void ClearHistory()
        {
            foreach (var reel in _iconsHistory)
            {
                var first = reel.Keys.Max();
                var newHistory = reel
                    .Where(i => i.Key >= first - _maxHeight)
                    .ToArray();
                reel.Clear();
                foreach (var icon in newHistory)
                {
                    reel.Add(icon.Key, icon.Value);
                }
            }
        }

        public int Patch(uint enumerationIndex, int reel, int iconId)
        {
            var correctedId = iconId;
            // Patching starts only once an entry exactly _maxHeight positions back exists; for
            // smaller indices the uint subtraction wraps around.
            if (_iconsHistory[reel].ContainsKey(enumerationIndex - (uint)_maxHeight))
            {
                // Example with heights {10:2, 11:3}: a tail at index-1 and a regular icon at
                // index-2 give a tail length of 1 and a current height of 2, which is among the
                // heights, so the run is Normal. An incoming regular icon then becomes -1 or a
                // height-2 head at even odds. An incoming 11 is swapped for a height-2 head by the
                // check at the end.
                _tailLength = GetTailLength(enumerationIndex, reel);
                var iconType = GetIconType(iconId);
                var tailType = GetTailType();
                if (tailType == TailType.None && iconType == IconType.TallHead)
                {
                    correctedId = _correctFunction.Invoke(reel);
                }
                else if (tailType == TailType.TooShort && iconType != IconType.Tail)
                {
                    correctedId = TailIcon;
                }
                else if (tailType == TailType.Maximum && iconType != IconType.TallHead)
                {
                    correctedId = GetHead(_maxHeight, reel);
                }
                else if (tailType == TailType.Normal && iconType == IconType.Regular)
                {
                    correctedId = GetRandomHeadOrTail(GetCurrentIconHeigth(), reel);
                }
                else if (iconType == IconType.Tail && _iconHeights.ContainsKey(_iconsHistory[reel][enumerationIndex - 1]))
                {
                    correctedId = _correctFunction.Invoke(reel);
                }
                // Whichever branch chose it, a head must be as tall as the run length plus one, so
                // a head of any other height is swapped for one that fits.
                if (GetIconType(correctedId) == IconType.TallHead)
                {
                    correctedId = CorrectIconHead(GetCurrentIconHeigth(), reel, correctedId);
                }
            }
            return correctedId;
        }

        public void SaveIcon(uint enumerationIndex, int reel, int iconId)
        {
            _iconsHistory[reel][enumerationIndex] = iconId;
        }

        /// <summary>
        /// Picks uniformly among head ids of the given height; with no such id the array is empty
        /// and the index lookup throws.
        /// </summary>
        public int GetRandomHead(int height)
        {
            var haveHeight = _iconHeights.Where(i => i.Value == height).Select(i => i.Key).ToArray();
            return haveHeight[_random.Next(haveHeight.Length)];
        }

        private IconType GetIconType(int iconId)
        {
            IconType result;
            if (iconId == TailIcon)
            {
                result = IconType.Tail;
            }
            else if (_iconHeights.ContainsKey(iconId))
            {
                result = IconType.TallHead;
            }
            else
            {
                result = IconType.Regular;
            }
            return result;
        }

        private TailType GetTailType()
        {
            TailType result;
            if (_tailLength == 0)
            {
                result = TailType.None;
            }
            else if (_tailLength == _maxHeight - 1)
            {
                result = TailType.Maximum;
            }
            else if (_allLength.Contains(GetCurrentIconHeigth()))
            {
                result = TailType.Normal;
            }
            else
            {
                result = TailType.TooShort;
            }
            return result;
        }

        private int GetHead(int height, int reel)
        {
            int findId;
            if (_getHeadFunc == null)
            {
                findId = GetRandomHead(height);
            }
            else
            {
                findId = _getHeadFunc(height, reel);
            }
            return findId;
        }

        private int GetRandomHeadOrTail(int height, int reel)
        {
            var findId = TailIcon;
            if (_random.Next(RandomBase) == 0)
            {
                findId = GetHead(height, reel);
            }
            return findId;
        }

        private int CorrectIconHead(int height, int reel, int iconId)
        {
            var correctedIconId = iconId;
            if (_iconHeights[iconId] != height)
            {
                correctedIconId = GetHead(height, reel);
            }
            return correctedIconId;
        }

        private int GetCurrentIconHeigth()
        {
            return _tailLength + HeadHeight;
        }

        /// <summary>
        /// Counts consecutive tail markers directly before the position, scanning back at most
        /// _maxHeight - 1 entries; if all of them are tails, the result stays _maxHeight - 1. Every
        /// scanned index must be in the history, because the dictionary indexer throws otherwise.
        /// </summary>
        private int GetTailLength(uint enumerationId, int reel)
        {
            var result = _maxHeight - HeadHeight;
            for (var i = 1; i < _maxHeight; i++)
            {
                if (_iconsHistory[reel][enumerationId - (uint)i] != TailIcon)
                {
                    result = i - 1;
                    break;
                }
            }
            return result;
        }
    }
}
