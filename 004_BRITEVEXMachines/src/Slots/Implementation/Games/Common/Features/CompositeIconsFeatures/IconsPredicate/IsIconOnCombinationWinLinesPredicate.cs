/*
 * Accepts an icon when any combination win line contains an icon with the same id. The icon's own
 * position is ignored, so every icon of that id passes once one of them wins.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate
{
    public class IsIconOnCombinationWinLinesPredicate : IIconPredicate
    {
        public bool Evaluate(ReelLinePositionIconInfo iconInfo, SpinResponseEx currentResponse)
        {
            return currentResponse
                .Combination
                .GetAll()
                .GetWinLines()
                .GetIconsByIconIds(new[] {iconInfo.IconId})
                .Any();
        }
    }
}
