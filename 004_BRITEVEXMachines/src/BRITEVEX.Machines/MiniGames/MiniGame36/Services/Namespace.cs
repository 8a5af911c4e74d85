namespace BRITEVEX.Machines.MiniGames.MiniGame36.Services
{
}
