/*
 * Icon id at a given reel and line. The reel index and icon id are held in an inner ReelIconInfo
 * and read through properties; the line index is a direct field.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public class ReelLineIconInfo
    {
        public readonly int LineIndex;
        private ReelIconInfo _reelIconInfo;

        public ReelLineIconInfo(int reelIndex, int lineIndex, int iconId)
        {
            LineIndex = lineIndex;
            _reelIconInfo = new ReelIconInfo(reelIndex, iconId);
        }

        public int ReelIndex { get { return _reelIconInfo.ReelIndex; } }
        public int IconId { get { return _reelIconInfo.IconId; } }
    }
}
