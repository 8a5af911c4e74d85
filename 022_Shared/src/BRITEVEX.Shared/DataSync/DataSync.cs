namespace BRITEVEX.Shared.DataSync {
}
