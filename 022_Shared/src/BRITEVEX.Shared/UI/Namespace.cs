namespace BRITEVEX.Shared.UI.Errors
{
}

namespace BRITEVEX.Shared.UI.Popup
{
}

namespace BRITEVEX.Shared.UI.Gpp
{
}
