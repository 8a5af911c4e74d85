namespace BRITEVEX.Etc { }
