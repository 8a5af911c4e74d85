// MiniGame36's DigRound imports this namespace but uses none of its types; declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame36.Services
{
}
