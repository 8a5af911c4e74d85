/*
 * Declares no members, so it only tags the types that implement it.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share
{
    public interface IShareDto
    {
    }
}
