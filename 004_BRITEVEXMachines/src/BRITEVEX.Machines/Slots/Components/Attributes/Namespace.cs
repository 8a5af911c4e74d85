namespace BRITEVEX.Machines.Slots.Components.Attributes { }
