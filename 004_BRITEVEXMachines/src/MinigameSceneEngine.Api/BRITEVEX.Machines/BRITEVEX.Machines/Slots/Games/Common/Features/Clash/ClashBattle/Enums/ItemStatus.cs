/*
 * Inactive is -1, so default(ItemStatus) is Showing, not Inactive.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Enums
{
    public enum ItemStatus
    {
        Inactive = -1,
        Showing = 0,
        Active = 1
    }
}
