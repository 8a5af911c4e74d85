// MiniGame44 imports these namespaces of another version but uses none of their types; declared for its using
// directives. (BRITEVEX.Shared.Core is not declared: it would hide the Core namespace from BRITEVEX.Shared code;
// MiniGame31 and MiniGame44 drop that import instead.)
namespace BRITEVEX.Shared.GameIntegration
{
}

namespace BRITEVEX.Shared.Infra.EventService
{
}

namespace BRITEVEX.Shared.Machines.Paytable
{
}
