namespace BRITEVEX.Arena.Navigation { }
