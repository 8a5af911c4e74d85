namespace BRITEVEX.Machines.Slots.Sound { }
