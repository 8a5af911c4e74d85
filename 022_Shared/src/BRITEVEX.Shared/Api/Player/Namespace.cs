namespace BRITEVEX.Shared.Api.Player { }
