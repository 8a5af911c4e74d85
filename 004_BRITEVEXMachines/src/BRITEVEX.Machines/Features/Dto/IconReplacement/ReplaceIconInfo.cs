/*
 * Records that the icon at one location changes from FromIcon to ToIcon. It implements
 * IIconLocation by forwarding to the wrapped location, so the location filters and
 * IconLocationEqualityComparer accept it directly.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement
{
    public class ReplaceIconInfo : IIconLocation
    {
        public readonly int FromIcon;
        public readonly int ToIcon;
        private readonly IIconLocation _iconLocation;

        public ReplaceIconInfo(int fromIcon, int toIcon, IIconLocation iconLocation)
        {
            FromIcon = fromIcon;
            ToIcon = toIcon;
            _iconLocation = iconLocation;
        }

        public int ReelIndex { get { return _iconLocation.ReelIndex; } }
        public int LineIndex { get { return _iconLocation.LineIndex; } }
        public int GameFieldIndex { get { return _iconLocation.GameFieldIndex; } }
    }
}
