/*
 * Returns the animations started by one StartIconAnimation call. These are the same objects the
 * animator updates, so holders see their State change.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Dtos
{
    public class IconAnimationToken
    {
        public readonly IReadOnlyList<IconAnimationInfo> IconAnimationInfos;

        public IconAnimationToken(IReadOnlyList<IconAnimationInfo> iconAnimationInfos)
        {
            IconAnimationInfos = iconAnimationInfos;
        }
    }
}
