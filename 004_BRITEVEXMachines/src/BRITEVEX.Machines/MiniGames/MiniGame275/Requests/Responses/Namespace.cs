namespace BRITEVEX.Machines.MiniGames.MiniGame275.Requests.Responses
{
}
