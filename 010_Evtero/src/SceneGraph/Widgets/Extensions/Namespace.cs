// Evtero.SceneV2.Widgets.Extensions: the arena's AboutPopup imports it but takes no type from it. Declared so that import resolves.
namespace Evtero.SceneV2.Widgets.Extensions { }
