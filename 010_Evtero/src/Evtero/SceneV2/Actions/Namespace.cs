// Evtero.SceneV2.Actions: the SceneV2 scene resources and buttons import it; their actions are the ones of
// Evtero.Actions, so none of the built code takes a type from it yet. Declared so those imports resolve.
namespace Evtero.SceneV2.Actions { }
