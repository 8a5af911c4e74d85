// Imported by the arena's LoadController, which takes no type from it; declared for the using directive.
namespace BRITEVEX.Shared.Factories
{
}
