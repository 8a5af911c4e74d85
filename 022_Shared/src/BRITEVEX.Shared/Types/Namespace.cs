// Imported by the arena's LoadController, which takes no type from them; declared for the using directives.
namespace BRITEVEX.Shared.Types
{
}

namespace BRITEVEX.Shared.Types.Api
{
}
