// Namespaces first-commit files import without using a type of them: Extensions (DynamicSplashScreenPreloader,
// OneConnectUserInfoListItem, PaymentSettingsListItem, FriendScoreboardNotificationController, LeftPanelController)
// and Effects (ShinyWandApplyScreen), Semantics.Controller (022's TextResources).
namespace Evtero.Scene.V3.Extensions
{
}

namespace Evtero.Scene.V3.Effects
{
}

namespace Evtero.Scene.V3.Semantics.Controller
{
}

namespace Evtero.Scene.V3.StringStateMachine
{
}

namespace Evtero.Interfaces
{
}
