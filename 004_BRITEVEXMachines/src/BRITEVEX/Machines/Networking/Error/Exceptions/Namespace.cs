namespace BRITEVEX.Machines.Networking.Error.Exceptions { }
