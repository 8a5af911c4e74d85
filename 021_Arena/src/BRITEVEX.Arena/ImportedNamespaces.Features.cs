namespace BRITEVEX.Shared.Common.Model.Interfaces
{
}

namespace BRITEVEX.Shared.EntryPoints
{
}

namespace BRITEVEX.Tournamania.API.Raiting
{
}
