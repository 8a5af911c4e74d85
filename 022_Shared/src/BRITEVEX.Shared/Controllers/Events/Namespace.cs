namespace BRITEVEX.Shared.Controllers.Events { }
