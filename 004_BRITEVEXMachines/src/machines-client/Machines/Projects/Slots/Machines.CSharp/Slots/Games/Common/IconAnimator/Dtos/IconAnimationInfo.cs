/*
 * Pairs an icon's reel and icon index with its animation state. IconAnimator sets State to Started
 * when the animation starts and to Finished when the start state's enter action completes.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Dtos
{
    public class IconAnimationInfo
    {
        public readonly ReelIconInfo ReelIconInfo;
        public IconAnimationState State;

        public IconAnimationInfo(int reelIndex, int iconIndex)
        {
            ReelIconInfo = new ReelIconInfo(reelIndex, iconIndex);
        }
    }
}
