/*
 * Holds one icon id per cell of a reel grid and returns icons built from those stored ids. The
 * array is sized with GetLinearSize from the grid width and height, and every slot is set to the
 * invalid id at construction and on Reset. StoreIcon writes an id at the linear index of reel and
 * line. GetNextIcon reads that id without changing it and asks the icon model for its non-animated
 * node.
 */
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource
{
    public class StoreIconSource : IRotatingIconSource
    {
        private readonly int[] _storedIcons;

        private readonly Size _reelSize;
        private readonly int _invalidIconId;
        private readonly IIconModel _iconModel;
        public StoreIconSource(Size reelSize, int invalidIconId, IIconModel iconModel)
        {
            _storedIcons = new int[LinearMatrixUtils.GetLinearSize(reelSize.Width, reelSize.Height)];
            _reelSize = reelSize;
            _invalidIconId = invalidIconId;
            _iconModel = iconModel;
            Reset();
        }

        #region IRotatingIconSource

        public ReelsEngine.IconsInfo GetNextIcon(int reel, int line)
        {
            int iconIndex = LinearMatrixUtils.GetLinearIndex(reel, line, _reelSize.Width);
            // Reading neither advances nor clears the cell: repeated calls return the same id
            // until StoreIcon or Reset changes it, and a cell never stored yields the invalid id.
            int Id = _storedIcons[iconIndex];
            var info = new ReelsEngine.IconsInfo
            {
                Id = Id,
                Icon = _iconModel.Icon(reel, Id, false)
            };
            return info;
        }

        public Size Dimensions => _reelSize;

        #endregion

        public void StoreIcon(int reel, int line, int iconId)
        {
            int iconIndex = LinearMatrixUtils.GetLinearIndex(reel, line, _reelSize.Width);
            _storedIcons[iconIndex] = iconId;
        }

        public void Reset()
        {
            for(int i = 0; i < _storedIcons.Length; i++)
            {
                _storedIcons[i] = _invalidIconId;
            }
        }
    }
}
