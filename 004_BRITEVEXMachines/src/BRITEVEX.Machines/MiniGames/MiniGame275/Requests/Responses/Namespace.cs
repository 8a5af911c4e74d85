// MiniGame275 imports this namespace but uses none of its types (its dtos stand in MiniGame275 itself); declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame275.Requests.Responses
{
}
