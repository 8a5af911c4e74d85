// Namespaces first-commit files import without using a type of them (other engine versions' names), declared so the
// using directives stay valid: AnimatedBitmap (021's StarDiceBonusScene), and the prefab generator's imports in 022's
// SlotoClubPassExpiredPopup.Generated (FontProviders, Materials, Renderers.Buffers, Renderers.Layouts, Scene.V3.Data).
// Evtero.Math is not declared: inside Evtero.* it would hide System.Math.
namespace Evtero.Scene.V3.AnimatedBitmap
{
}

namespace Evtero.FontProviders
{
}

namespace Evtero.Materials
{
}

namespace Evtero.Renderers.Buffers
{
}

namespace Evtero.Renderers.Layouts
{
}

namespace Evtero.Scene.V3.Data
{
}

// Imported by 021 files that take no type of them (other engine versions' names): Compression and Periphery
// (GameModeSplashSceneFactoryProvider), Shared (LegacyLoginController), Core.Lifetime.Attributes.Scene
// (UserBonusController), Scene.Extensions (SlotCompositeRootController), Scene.Controls.StateStores
// (StarDiceBonusController). Evtero.GL is not declared: inside Evtero.* it would hide OpenTK's GL class
// (the renderer's files call GL.*), so StandRootController's import of it stays unresolved.
namespace Evtero.Compression
{
}

namespace Evtero.Periphery
{
}

namespace Evtero.Shared
{
}

namespace Evtero.Core.Lifetime.Attributes.Scene
{
}

namespace Evtero.Scene.Extensions
{
}

namespace Evtero.Scene.Controls.StateStores
{
}
