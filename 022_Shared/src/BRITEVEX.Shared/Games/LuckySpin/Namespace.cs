// The arena's TopPanel view imports this namespace but uses none of its types in this version
// (its lucky spin pieces come from BRITEVEX.Shared.LuckySpin); declared for the using directive.
namespace BRITEVEX.Shared.Games.LuckySpin
{
}
