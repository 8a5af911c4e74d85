namespace BRITEVEX.Machines.MiniGames.MiniGame42.Cards
{
}
