// Namespaces that first-commit files (PostInitConfigurationController and the Arena loading screens) import from
// other versions although nothing they use comes from them (no source of the first commit declares them):
// declared so those imports stay valid.
namespace BRITEVEX.Shared.Entities.VirtualKeys
{
}

namespace BRITEVEX.Shared.Svc.Context
{
}
