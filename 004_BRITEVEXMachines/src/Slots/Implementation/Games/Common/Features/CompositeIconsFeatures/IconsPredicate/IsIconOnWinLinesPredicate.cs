/*
 * Accepts an icon only when its own position appears in the icon indexes of at least one win line
 * in the response.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate
{
    public class IsIconOnWinLinesPredicate : IIconPredicate
    {
        public bool Evaluate(ReelLinePositionIconInfo iconInfo, SpinResponseEx currentResponse)
        {
            return currentResponse.WinLines.Any(i => i.IconsIndexes.Contains(iconInfo.Position));
        }
    }
}
