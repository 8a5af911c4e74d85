// Imported by the arena's LoadController, which takes no type from them (its update popup and error
// handling come from BRITEVEX.Shared and the execution strategies); declared for the using directives.
namespace BRITEVEX.Shared.UI.Errors
{
}

namespace BRITEVEX.Shared.UI.Popup
{
}

namespace BRITEVEX.Shared.UI.Gpp
{
}
