namespace BRITEVEX.Machines.Slots.Components.Lines { }
