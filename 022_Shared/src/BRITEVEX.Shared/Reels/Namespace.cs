// Imported by the arena's BoostersTutorialService (and Reels by Generated/Requests.cs), which take no type from
// them; declared for the using directives.
namespace BRITEVEX.Shared.Reels
{
}

namespace BRITEVEX.Shared.Reels.Model
{
}
