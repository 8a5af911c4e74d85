/*
 * Scale presets with explicit values 0 to 6, so each member keeps its number even if members are
 * reordered.
 */
namespace BRITEVEX.Machines.Slots.Components.ScaleSettings
{
    public enum ScaleType
    {
        DefaultLandscape =0,
        DefaultPortrait =1,
        Bonus = 2,
        Wide = 3,
        FourReels = 4,
        EightReels = 5,
        TenReels = 6
    }
}
