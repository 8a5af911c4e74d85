// MiniGame332's LondonSkyGame imports this namespace (another product's configs) but uses none of its types; declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame332.Configs.CandyCluster
{
}
