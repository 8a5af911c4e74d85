namespace BRITEVEX.Machines.Tween { }
