namespace BRITEVEX.Machines.MiniGames.MiniGame321.Providers
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame321.Safe
{
}
