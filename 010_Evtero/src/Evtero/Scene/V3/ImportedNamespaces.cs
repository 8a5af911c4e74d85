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

// Evtero's scene content readers (ContentV2: SceneObjectReader, SceneResourceReader, ContentManagerWraper) import this
// namespace (another engine version's name) but use none of its types; declared for the using directive.
namespace Evtero.Scene.Components
{
}

// 022's InApp views (InAppBottomDescriptionControl, InAppTimerRibbonOfPopup, InAppGetUserInfoDetailsPopup) import
// this namespace (another engine version's layout controls) but use none of its types; declared for their using directives.
namespace Evtero.Scene.V3.Widgets.Layout.Controls
{
}

// 022's scroll slider views (BackgroundBorder.cs: BaseSlider, SliderContainer) import this namespace (another engine
// version's 3D nodes) but use none of its types; declared for the using directive.
namespace Evtero.Scene.V3.Nodes3D
{
}

// 022's in-game notification controller and image in-app controllers import this namespace (another engine version's
// nodes) but use none of its types; declared for the using directive.
namespace Evtero.Scene.V3.Nodes
{
}

// 022's VIP chat view (VipChatView) imports this namespace (another engine version's) and uses none of its types.
namespace Evtero.Containers
{
}

namespace Evtero.Scene.V3.Providers
{
    // Imported by BRITEVEX.Machines.Controllers.LoadingScreenPreloader, which uses no type of it.
}

// 022's AllowNotificationsPopup imports this namespace (another engine version's) and uses none of its types.
namespace Evtero.Scene.V3.ScriptObjects
{
}

// Imported without a type taken from them: VideoObject (022's InAppVideoPopup), Behaviors (004's
// DefaultPickerMiniGameComponent), Bindings and Controllers (the prefab generator's imports in 022's AceGameView_GEN).
namespace Evtero.Scene.V3.VideoObject
{
}

namespace Evtero.Scene.V3.Behaviors
{
}

namespace Evtero.Scene.V3.Bindings
{
}

namespace Evtero.Scene.V3.Controllers
{
}
