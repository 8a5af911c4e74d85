namespace BRITEVEX.Shared.Outer.View.Common
{
}

namespace BRITEVEX.Shared.Outer.View.Common.Balance
{
}

namespace BRITEVEX.Shared.Payments.Event
{
}

namespace BRITEVEX.Shared.GoogleAnalytics
{
}
