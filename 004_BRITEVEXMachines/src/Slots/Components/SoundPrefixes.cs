namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>Name patterns of the reel sounds in a machine's sound scene ({0}: the sound's number).</summary>
    public static class SoundPrefixes
    {
        /// <summary>The reels' spinning loop during free spins, as AlternatingReelSoundModelComponent names it.</summary>
        public const string FreespinReelIdle = "reels_free_spin_{0}";
    }
}
