/*
 * Bundles a win line id with the text of its win value and a sprite frame sheet for its icon, all
 * set once at construction.
 */
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    public class WinLineIconTextModel
    {
        public readonly int WinLineId;
        public readonly string WinValue;
        public readonly SpriteFrameSheet IconDto;

        public WinLineIconTextModel(int winLineId, string winValue, SpriteFrameSheet iconDto)
        {
            WinValue = winValue;
            IconDto = iconDto;
            WinLineId = winLineId;
        }
    }
}
