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
