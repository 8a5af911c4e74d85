// MiniGame42's converters import this namespace but use none of its types (its dtos stand beside the
// converters in MiniGame42); declared for the using directive.
namespace BRITEVEX.Machines.MiniGames.MiniGame42.Cards
{
}
