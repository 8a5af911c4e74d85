namespace BRITEVEX.Shared.Gifts.Triggers.Scene.View {
}
