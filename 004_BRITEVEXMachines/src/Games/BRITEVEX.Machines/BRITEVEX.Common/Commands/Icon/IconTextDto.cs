/*
 * Pairs an icon's reel, line, position and id record with the text to show on that icon.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon
{
    public struct IconTextDto
    {
        public readonly ReelLinePositionIconInfo Icon;
        public readonly string IconText;

        public IconTextDto(ReelLinePositionIconInfo icon, string iconText)
        {
            Icon = icon;
            IconText = iconText;
        }
    }
}
