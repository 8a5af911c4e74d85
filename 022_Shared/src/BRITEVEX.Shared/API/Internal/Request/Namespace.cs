namespace BRITEVEX.Shared.API.Internal.Request { }
