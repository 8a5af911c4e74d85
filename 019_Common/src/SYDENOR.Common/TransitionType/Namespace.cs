// SYDENOR.Common.TransitionType: SecretUnicornReelEngineComponent (Game304) names it in a using alias and uses nothing of it. Declared so that alias resolves.
namespace SYDENOR.Common.TransitionType { }
