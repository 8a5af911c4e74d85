namespace BRITEVEX.Shared.Mathematic { }
