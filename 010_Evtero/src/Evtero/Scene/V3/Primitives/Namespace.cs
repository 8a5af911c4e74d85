// Evtero.Scene.V3.Primitives: the old DrinksOnUs view imports it but takes no type from it. Declared so that import resolves.
namespace Evtero.Scene.V3.Primitives { }
