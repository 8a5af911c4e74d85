/*
 * Re-exposes the common LinearMatrixUtils under this namespace and adds no members.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public class LinearMatrixUtils : BRITEVEX.Machines.Slots.Games.Common.LinearMatrixUtils
    {
    }
}
