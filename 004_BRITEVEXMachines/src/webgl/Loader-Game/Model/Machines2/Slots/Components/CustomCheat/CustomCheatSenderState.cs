namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    // values chosen: no file of the sources gives them
    internal enum CustomCheatSenderState
    {
        Stopped = 0,
        Running = 1
    }
}
