namespace BRITEVEX.Machines.MiniGames.MiniGame45.Changes
{
}
