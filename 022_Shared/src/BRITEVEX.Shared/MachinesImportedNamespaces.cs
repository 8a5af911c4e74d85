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
