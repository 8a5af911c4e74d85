// Imported by the arena's LoadController, which takes no type from it (its boosters pieces come from
// BRITEVEX.Arena.Boosters and BRITEVEX.Shared.Boosters); declared for the using directive.
namespace BRITEVEX.Arena.Boosters.Views
{
}
