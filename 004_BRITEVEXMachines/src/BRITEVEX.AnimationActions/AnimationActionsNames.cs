global using BaseAction = BRITEVEX.Machines.Slots.Components.Actions.BaseAction;
