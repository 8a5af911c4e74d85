namespace BRITEVEX.Machines.Slots.Games.SecretGarden { }
