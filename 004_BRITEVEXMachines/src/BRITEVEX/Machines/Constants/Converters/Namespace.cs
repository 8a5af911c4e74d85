// MiniGame332's LondonSkyGame imports this namespace but uses none of its types; declared for the using directive.
namespace BRITEVEX.Machines.Constants.Converters
{
}
