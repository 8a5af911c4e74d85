namespace SF.Client.Core.MainWallet
{
}

namespace SF.Client.EventStreaming.External.Services
{
}

namespace SF.Commercial.FacebookLogic
{
}

namespace SF.CommonExtensions
{
}

namespace SF.Components.Canvases.Transitions
{
}

namespace SF.Core
{
}

namespace SF.Core.Events.Attributes
{
}

namespace SF.Games.Machines.Paytable
{
}

namespace SF.Localization
{
}

namespace SF.MetaState
{
}

namespace SF.MonoGame
{
}

namespace SF.PClStorage
{
}

namespace SF.Reactive
{
}

namespace SF.Service.Injection.Attributes
{
}

namespace SF.Shared.PanelBgColors
{
}

namespace SF.Shared.Services.Applications.Anr
{
}

namespace SF.Sound
{
}

namespace SF.Sound.Controller.Commands
{
}

namespace SF.Sound.Controller.Common
{
}

namespace SF.Sync.Converts
{
}

namespace SF.UI.Legacy.Settings
{
}

namespace SF.UI.UIMessage.Controllers.RegistrationReminders
{
}

namespace SF.Utils
{
}

namespace SF.Utils.Threading
{
}

