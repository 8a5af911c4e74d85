// Evtero.Scene.V3.Animations: 022's TypeExtensions and VisibilityHelper import it but take no type from it. Declared so that import resolves.
namespace Evtero.Scene.V3.Animations { }
