namespace BRITEVEX.Machines.MiniGames.Interfaces
{
}
