using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    /// <summary>
    ///     Represents a collection of game components.
    /// </summary>
    internal class ComponentCollection : List<SlotComponentBase>
    {
    }
}
