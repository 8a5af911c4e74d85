namespace BRITEVEX.Shared.Games.LuckySpin
{
}
