/*
 * Supplies icons for each reel cell by stepping through that cell's own list of icon ids and
 * wrapping back to the start at the end. The jagged array is indexed by a linear cell index built
 * from reel, line and reel width, so it needs one inner array per cell. Each cell's cursor starts
 * at a random position, both at construction and whenever UpdateIcons replaces the ids.
 * GetNextIcon advances the cursor before reading and turns the id into a non-animated node through
 * the icon model.
 */
using System;
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource
{
    public class SequentialIconSource : IUpdatableIconSource, IRotatingIconSource
    {
        #region fields

        private readonly IIconModel _iconModel;
        private readonly Size _reelSize;

        private int[][] _referenceIconIds;
        private int[] _currentIndex;

        #endregion

        #region ctors

        public SequentialIconSource(Size reelReelSize, IIconModel iconModel, int[][] icons)
        {
            _iconModel = iconModel;
            _referenceIconIds = icons;
            _reelSize = reelReelSize;
            // One cursor per inner array; its size comes from the icons array, not from the reel
            // size.
            _currentIndex = new int[icons.Length];
            SetRandomPosition(new Random());
        }

        private void SetRandomPosition(Random random)
        {
            for (int i = 0; i < _currentIndex.Length; i++)
            {
                // Random.Next excludes its upper bound, so each start is a valid position within
                // that cell's list.
                _currentIndex[i] = random.Next(0, _referenceIconIds[i].Length);
            }
        }

        #endregion

        #region IUpdatableIconSource

        public void UpdateIcons(int[][] icons)
        {
            _referenceIconIds = icons;
            _currentIndex = new int[icons.Length];
            SetRandomPosition(new Random());
        }

        #endregion

        #region IRotatingIconSource

        public Size Dimensions => _reelSize;

        /// <summary>
        /// The first icon returned is the one after the random start, because the cursor moves
        /// before it is read.
        /// </summary>
        public ReelsEngine.IconsInfo GetNextIcon(int reel, int line)
        {
            int iconIndex = LinearMatrixUtils.GetLinearIndex(reel, line, _reelSize.Width);
            // Example: with 4 ids and the cursor at 3, it becomes 4, which is not below 4, so
            // newIndex is 0 and the first id is returned and stored as the new cursor.
            ++_currentIndex[iconIndex];
            int newIndex = _currentIndex[iconIndex] < _referenceIconIds[iconIndex].Length ? 
                                                        _currentIndex[iconIndex] : 0;
            var info = new ReelsEngine.IconsInfo
            {
                Id = _referenceIconIds[iconIndex][newIndex],
                Icon = _iconModel.Icon(reel,_referenceIconIds[iconIndex][newIndex],false)
            };
            
            _currentIndex[iconIndex] = newIndex;
            return info;
        }

        #endregion
    }
}
