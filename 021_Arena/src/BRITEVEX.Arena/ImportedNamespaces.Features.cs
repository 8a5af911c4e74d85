// Namespaces that first-commit Arena feature files import from other versions although nothing they use comes from
// them (no source of the first commit declares them): declared so those imports stay valid.
// GameModeLobbyApi:
namespace BRITEVEX.Shared.Common.Model.Interfaces
{
}

namespace BRITEVEX.Shared.EntryPoints
{
}

namespace BRITEVEX.Tournamania.API.Raiting
{
}
