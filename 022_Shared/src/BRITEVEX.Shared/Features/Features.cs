namespace BRITEVEX.Shared.Features {
}
