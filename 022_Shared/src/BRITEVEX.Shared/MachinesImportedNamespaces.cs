// Namespaces of other versions that the machines' game files (Game25, Game275, Game37) import although nothing they use comes
// from them (no file of the first commit declares them): declared so those imports stay valid.
namespace BRITEVEX.Shared.Configs
{
}

namespace BRITEVEX.Shared.Analytics.GameAnalytics
{
}

namespace BRITEVEX.Shared.Networking
{
}

namespace BRITEVEX.Shared.Common.Views.Popups
{
}

namespace BRITEVEX.Common.Logging
{
}
