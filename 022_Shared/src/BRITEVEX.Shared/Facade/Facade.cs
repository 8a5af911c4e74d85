namespace BRITEVEX.Shared.Facade {
}
