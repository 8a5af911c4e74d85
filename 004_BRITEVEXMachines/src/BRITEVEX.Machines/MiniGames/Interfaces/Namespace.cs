// MiniGame42 imports this namespace but uses none of its types (its mini game interfaces are in
// BRITEVEX.Machines.MiniGames.Infra); declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.Interfaces
{
}
