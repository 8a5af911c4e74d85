namespace BRITEVEX.Shared.Common.View {
}
