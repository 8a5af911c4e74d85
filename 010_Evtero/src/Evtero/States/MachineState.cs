/*
 * Whether a state machine is running.
 */
namespace Evtero.States
{
    public enum MachineState
    {
        NotRunning,
        Running,
    }
}
