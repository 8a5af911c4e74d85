namespace BRITEVEX.Shared.API.Utils { }
