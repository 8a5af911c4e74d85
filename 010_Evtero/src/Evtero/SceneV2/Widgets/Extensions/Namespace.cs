// Imported by the arena's AboutPopup, which takes no type from it; declared for the using directive.
namespace Evtero.SceneV2.Widgets.Extensions
{
}
