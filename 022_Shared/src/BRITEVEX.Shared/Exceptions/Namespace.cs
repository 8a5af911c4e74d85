// Imported by the arena's LoadController, which takes no type from it (its AppException is Core's, its
// BadResponse/NoResponse/ForceUpdate exceptions come from the API namespaces); declared for the using directive.
namespace BRITEVEX.Shared.Exceptions
{
}
