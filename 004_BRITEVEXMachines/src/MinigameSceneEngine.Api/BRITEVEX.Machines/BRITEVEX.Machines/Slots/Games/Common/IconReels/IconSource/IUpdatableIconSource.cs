/*
 * A rotating icon source whose icons can be replaced from a jagged array.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource
{
    public interface IUpdatableIconSource : IRotatingIconSource
    {
        void UpdateIcons(int[][] icons);
    }
}
