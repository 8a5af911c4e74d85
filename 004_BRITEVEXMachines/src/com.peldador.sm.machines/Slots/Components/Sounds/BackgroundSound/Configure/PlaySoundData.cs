/*
 * Holds the settings for a Play sound action: whether the track loops, how long its fade-in lasts,
 * and whether playback restarts from the beginning.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    public class PlaySoundData
    {
        public readonly bool IsSoundLooping;
        public readonly int Duration;
        /// <summary>
        /// When false, SoundPlayer.Play resumes a paused track instead of starting it over.
        /// </summary>
        public readonly bool ShouldPlayForStart;

        public PlaySoundData( bool isSoundLooping, int duration, bool shouldPlayForStart)
        {
            
            IsSoundLooping = isSoundLooping;
            Duration = duration;
            ShouldPlayForStart = shouldPlayForStart;
        }
    }
}
