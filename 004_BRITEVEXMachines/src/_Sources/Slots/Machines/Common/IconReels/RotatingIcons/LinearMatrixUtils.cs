namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    // RotatingIconsRenderer names LinearMatrixUtils in this namespace; the index helpers stand in
    // BRITEVEX.Machines.Slots.Games.Common.LinearMatrixUtils and are reached through this name.
    public class LinearMatrixUtils : BRITEVEX.Machines.Slots.Games.Common.LinearMatrixUtils
    {
    }
}
