namespace BRITEVEX.Shared.Resources.Facade { }
