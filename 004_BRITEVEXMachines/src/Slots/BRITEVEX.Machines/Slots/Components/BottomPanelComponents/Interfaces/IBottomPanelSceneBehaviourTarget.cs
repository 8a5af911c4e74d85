using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces
{
    /// <summary>
    /// The bottom panel component as a target of scene behaviours (the orientation change attaches its
    /// behaviour to the panel's scene through it).
    /// </summary>
    public interface IBottomPanelSceneBehaviourTarget : ISceneBehaviorTarget
    {
    }
}
