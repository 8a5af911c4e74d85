namespace BRITEVEX.Shared.Cheats
{
}

namespace BRITEVEX.Shared.Common.Configs
{
}

namespace BRITEVEX.Shared.Common.Contracts
{
}

namespace BRITEVEX.Shared.Common.Events
{
}

namespace BRITEVEX.Shared.Common.Exchange
{
}

namespace BRITEVEX.Shared.Common.Infra
{
}

namespace BRITEVEX.Shared.Common.UI
{
}

namespace BRITEVEX.Shared.Common.Views.LoadingOverlay
{
}

namespace BRITEVEX.Shared.Model.Stats
{
}

namespace BRITEVEX.Shared.UserControls
{
}

namespace BRITEVEX.Shared.Views
{
}

namespace BRITEVEX.Shared.WebRequest
{
}

namespace SocialNetwork.SocialActivity
{
}

namespace BRITEVEX.Shared.Common.Infra.Streaming
{
}

namespace BRITEVEX.Shared.Views.Bonus
{
}

namespace BRITEVEX.Shared.UserControls.Message
{
}

namespace SocialNetwork.SocialActivity.Builders
{
}

namespace BRITEVEX.Shared.Views.Bonus.Panels
{
}

namespace SocialNetwork.SocialActivity.Builders.PrepareActivities
{
}

namespace SL.DynamicConfigService.Model.Common
{
}

namespace BRITEVEX.Shared.Services.SlotStateService
{
}

namespace BRITEVEX.Shared.Extentions
{
}

namespace BRITEVEX.Shared.Extensions.Collection
{
}

namespace BRITEVEX.Shared.Services.SlotStateService.SoundCodes
{
}
