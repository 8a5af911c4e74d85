namespace Evtero.States
{
    /// <summary>Where a state stands: being entered (its enter action runs), entered, or left.</summary>
    public enum StateStatus
    {
        Exited,
        Entering,
        Entered,
        // The other generation's name for a state that is current (entered).
        Active = Entered,
    }
}
