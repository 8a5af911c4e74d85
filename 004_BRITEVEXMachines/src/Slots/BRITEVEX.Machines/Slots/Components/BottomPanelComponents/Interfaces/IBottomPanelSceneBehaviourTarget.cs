/*
 * Declares no members beyond ISceneBehaviorTarget, so implementers need only that interface's
 * methods.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces
{
    public interface IBottomPanelSceneBehaviourTarget : ISceneBehaviorTarget
    {
    }
}
