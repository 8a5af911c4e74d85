namespace BRITEVEX.Machines.MiniGames.MiniGame332.Configs.CandyCluster
{
}
