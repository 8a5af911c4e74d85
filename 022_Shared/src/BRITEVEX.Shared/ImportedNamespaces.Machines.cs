namespace BRITEVEX.Shared.Clan.Info
{
}

namespace BRITEVEX.Shared.Common.Localization
{
}

namespace BRITEVEX.Shared.Common.Mute
{
}

namespace BRITEVEX.EventBusExtensions.Activation
{
}

namespace BRITEVEX.EventBusExtensions.Attributes
{
}

namespace BRITEVEX.Contracts.Client.Payments.Model
{
}

namespace BRITEVEX.Contracts.Client.Payments.Model.Model.Products
{
}

namespace BRITEVEX.Payments.API.Service
{
}

namespace BRITEVEX.EventBusExtensions.Model
{
}
