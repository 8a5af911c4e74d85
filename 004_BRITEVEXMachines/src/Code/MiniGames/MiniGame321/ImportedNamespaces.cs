// MiniGame321's BoxesRound imports these namespaces (other versions' folders) but uses none of their types; declared for the using directives.
namespace BRITEVEX.Machines.MiniGames.MiniGame321.Providers
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame321.Safe
{
}
