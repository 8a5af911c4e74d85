namespace BRITEVEX.Machines.MiniGames.Common.Dtos
{
}
