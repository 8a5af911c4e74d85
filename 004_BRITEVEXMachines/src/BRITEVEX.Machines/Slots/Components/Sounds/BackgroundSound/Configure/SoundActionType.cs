/*
 * Actions a sound configuration can request. Empty is the default value 0.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    public enum SoundActionType
    {
        Empty,
        Play,
        Stop,
        Pause,
        ChangeVolume
    }
}
