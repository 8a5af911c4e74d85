// Namespaces that first-commit Arena files import from other versions although nothing they use comes from them
// (no source of the first commit declares them; PostInitConfigurationController takes only its analytics and event
// streaming): declared so those imports stay valid.
namespace BRITEVEX.Arena.Machines.Api
{
}

namespace BRITEVEX.Arena.Services.EventParams
{
}

namespace BRITEVEX.Arena.Svc.Presenters
{
}

namespace BRITEVEX.Arena.Notifications
{
}

namespace BRITEVEX.Arena.Configs
{
}

namespace DT
{
}

namespace StarMaidLogicProxy.Objects
{
}
