/*
 * An empty interface for icon animation info; it declares no members.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation
{
    public interface IIconAnimationInfo
    {
    }
}
