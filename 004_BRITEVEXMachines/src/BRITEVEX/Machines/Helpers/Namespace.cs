namespace BRITEVEX.Machines.Helpers
{
}

namespace BRITEVEX.Machines.Helpers.Converters
{
}
