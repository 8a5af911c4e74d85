namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public enum SpinType
    {
        Regular,
        FreeSpin,
        // the name the other version's BackgroundSoundOrchestrator gives the free spin
        Free = FreeSpin,
    }
}
