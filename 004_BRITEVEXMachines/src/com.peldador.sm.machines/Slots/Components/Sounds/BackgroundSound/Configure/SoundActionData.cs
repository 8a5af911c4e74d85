/*
 * Groups the timings for one sound action: a Duration for Pause and Stop fades, plus the Play and
 * ChangeVolume settings.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    public class SoundActionData
    {
        /// <summary>
        /// Milliseconds of the fade to silence before a pause or stop takes effect.
        /// </summary>
        public int Duration;
        public PlaySoundData PlaySoundData;
        public ChangeVolumeData ChangeVolumeData;
        
        public SoundActionData( int duration, PlaySoundData playSoundData ,ChangeVolumeData changeVolumeData)
        {
            Duration = duration;
            PlaySoundData = playSoundData;
            ChangeVolumeData = changeVolumeData;
        }
    }
}
