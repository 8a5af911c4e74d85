/*
 * Read-only query for whether autospins are currently running.
 */
namespace BRITEVEX.Machines.Slots.Components.Infra.Interfaces
{
    public interface IAutoSpinGetStatus
    {
        bool IsAutospins { get; }
    }
}
