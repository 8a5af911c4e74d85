namespace BRITEVEX.AutofacExtensions.Utils
{
}

namespace BRITEVEX.Shared.Models
{
}

namespace BRITEVEX.Contracts.Analytics
{
}
