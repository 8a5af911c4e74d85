// MiniGame334 imports this namespace but uses none of its types; declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.Common.Dtos
{
}
