namespace BRITEVEX.Shared.Types
{
}

namespace BRITEVEX.Shared.Types.Api
{
}
