/*
 * Two shared constants: an icon index and a scene object path.
 */
namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsConstants
    {
        public const int SunshineStaticWildIndex = 33;
        public const string SunshineScenePath = "sunshine.object";
    }
}
