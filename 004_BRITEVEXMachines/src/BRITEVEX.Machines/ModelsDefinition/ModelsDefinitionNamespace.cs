namespace BRITEVEX.Machines.ModelsDefinition { }
