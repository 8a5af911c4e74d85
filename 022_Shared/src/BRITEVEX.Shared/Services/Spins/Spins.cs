namespace BRITEVEX.Shared.Services.Spins { }
