// Evtero.Widgets: ArenaPanel imports it but takes no type from it (its TableView is Evtero.SceneV2.Widgets', its SizeMode
// Evtero.MVC's, named by alias there). Declared so that import resolves.
namespace Evtero.Widgets { }
