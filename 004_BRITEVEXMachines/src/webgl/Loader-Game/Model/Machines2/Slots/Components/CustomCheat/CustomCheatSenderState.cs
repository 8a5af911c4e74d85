namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    // Whether the cheat panel's sender is spinning its queued cheat spins (CustomCheatSpinsSender).
    // Values chosen: no file of the first commit gives them; the sender starts stopped (the field's default).
    internal enum CustomCheatSenderState
    {
        Stopped = 0,
        Running = 1
    }
}
