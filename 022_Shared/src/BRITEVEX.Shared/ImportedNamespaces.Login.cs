namespace BRITEVEX.Analytics.EventStreaming.Services
{
}

namespace BRITEVEX.CommonViews.Contracts.Events
{
}

namespace BRITEVEX.CommonViews.Items.Overlays
{
}

namespace BRITEVEX.Contracts.Utils
{
}

namespace BRITEVEX.Login.API.Provider
{
}

namespace BRITEVEX.Shared.Controllers.LoadingErrors
{
}

namespace BRITEVEX.Shared.OneConnect.Event
{
}

namespace BRITEVEX.Social.Model
{
}

namespace BRITEVEX.Shared.Services.SPA.Settings
{
}

namespace SocialNetwork.Facebook.Services
{
}

namespace BRITEVEX.Shared.FreeSpins
{
}

namespace BRITEVEX.Login.API.Commands.Login
{
}
