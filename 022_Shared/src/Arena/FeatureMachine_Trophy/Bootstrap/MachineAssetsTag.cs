/*
 * Holds the tag string for trophy machine assets as a compile-time constant, which C# copies into
 * every assembly that reads it.
 */
namespace BRITEVEX.FeatureMachineCommon.Bootstrap
{
    public static class MachineAssetsTag
    {
        public const string TrophyMachineTag = "trophy_machine";
    }
}
