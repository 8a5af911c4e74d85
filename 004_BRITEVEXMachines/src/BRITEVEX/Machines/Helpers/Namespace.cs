// Mini games 269, 317 and 321 import these namespaces but use none of their types; declared for the using directives.
namespace BRITEVEX.Machines.Helpers
{
}

namespace BRITEVEX.Machines.Helpers.Converters
{
}
