namespace BRITEVEX.Machines.Slots.Components.DynamicBonus { }
