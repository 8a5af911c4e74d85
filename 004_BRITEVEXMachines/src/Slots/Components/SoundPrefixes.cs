/*
 * Holds a sound name template whose {0} placeholder is filled by string.Format.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    public static class SoundPrefixes
    {
        public const string FreespinReelIdle = "reels_free_spin_{0}";
    }
}
