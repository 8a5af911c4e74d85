using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate
{
	public interface IIconPredicate
	{
        bool Evaluate(ReelLinePositionIconInfo iconInfo, SpinResponseEx currentResponse);
	}
}
