// MiniGame36's DigRound imports this namespace but uses none of its types (its dtos stand in MiniGame36); declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame36.DataTransferObject
{
}
