namespace BRITEVEX.Machines.Slots.Components.Infra.Settings { }
