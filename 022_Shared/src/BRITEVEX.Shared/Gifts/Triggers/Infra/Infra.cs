namespace BRITEVEX.Shared.Gifts.Triggers.Infra {
}
