namespace BRITEVEX.Machines.Networking.Actions { }
