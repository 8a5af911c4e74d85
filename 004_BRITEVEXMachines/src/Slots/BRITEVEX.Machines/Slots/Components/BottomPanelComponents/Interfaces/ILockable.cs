/*
 * Read-only unlock state for a bottom panel component.
 */
namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces
{
    public interface ILockable
    {
        bool IsUnlocked { get; }
    }
}
