/*
 * Model and view DTO wrapping a read-only list of ReplaceIconInfo entries, each naming the icon
 * replaced, its replacement and its location.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement
{
    internal class IconReplacementFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IReadOnlyList<ReplaceIconInfo> IconReplacementInfo;

        public IconReplacementFeatureModelDto(IReadOnlyList<ReplaceIconInfo> iconReplacementInfo)
        {
            IconReplacementInfo = iconReplacementInfo;
        }
    }
}
