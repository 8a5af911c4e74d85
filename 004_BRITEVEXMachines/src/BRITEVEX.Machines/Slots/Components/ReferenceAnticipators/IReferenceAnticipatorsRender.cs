/*
 * Exposes the list of reference anticipators and the container node of the game component.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    public interface IReferenceAnticipatorsRender
    {
        List<ReferenceAnticipator> Anticipators { get; }
        ContainerNode GetGameComponent();
    }
}
