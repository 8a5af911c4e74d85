namespace BRITEVEX.Shared.GameIntegration
{
}

namespace BRITEVEX.Shared.Infra.EventService
{
}

namespace BRITEVEX.Shared.Machines.Paytable
{
}
