/*
 * Holds a target volume and a duration for a ChangeVolume sound action; the orchestrator passes
 * both to the player's ChangeVolume.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    public class ChangeVolumeData
    {
        public readonly int Duration;
        public readonly float Value;

        public ChangeVolumeData( int duration,float value)
        {
            Duration = duration;
            Value = value;
        }
    }
}
