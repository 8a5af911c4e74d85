namespace BRITEVEX.Machines.Slots.Components.Views.Common { }
