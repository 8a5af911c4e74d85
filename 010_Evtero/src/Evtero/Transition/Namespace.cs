// Evtero.Transition: SecretUnicornReelEngineComponent (Game304) imports it but takes no type from it. Declared so that import resolves.
namespace Evtero.Transition { }
