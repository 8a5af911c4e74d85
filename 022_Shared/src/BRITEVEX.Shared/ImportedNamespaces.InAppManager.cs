namespace BRITEVEX.Shared.Common.Log
{
}

namespace BRITEVEX.Shared.Ext
{
}

namespace BRITEVEX.Shared.Hud
{
}

namespace BRITEVEX.Shared.UI.Displayers
{
}

namespace BRITEVEX.Shared.UI.Displayers.ChatWindow
{
}

namespace BRITEVEX.Shared.UI.Displayers.DailyShopWindow
{
}

namespace BRITEVEX.Shared.UI.Displayers.Common
{
}

namespace BRITEVEX.Shared.UI.LobbyWindows.Albums
{
}

namespace BRITEVEX.Shared.UI.MessageBox
{
}

namespace BRITEVEX.InApp.API.ControllerTracker
{
}

namespace BRITEVEX.Shared.Animations
{
}

namespace BRITEVEX.Shared.Maintenance.Common
{
}

namespace BRITEVEX.Shared.Resolution.FontManager
{
}

namespace BRITEVEX.Shared.Resolution.ImagesManager
{
}

namespace BRITEVEX.Shared.Serializer
{
}
