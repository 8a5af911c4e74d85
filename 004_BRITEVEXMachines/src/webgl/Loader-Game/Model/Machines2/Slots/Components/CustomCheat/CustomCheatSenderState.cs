namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    // values chosen: no file of the first commit gives them
    internal enum CustomCheatSenderState
    {
        Stopped = 0,
        Running = 1
    }
}
