namespace Evtero.States
{
    /// <summary>Whether a <see cref="StateMachine"/> runs (takes events) or not.</summary>
    public enum MachineState
    {
        NotRunning,
        Running,
    }
}
