// MiniGame45 imports this namespace but uses none of its types (its dtos stand in MiniGame45 itself); declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame45.Changes
{
}
