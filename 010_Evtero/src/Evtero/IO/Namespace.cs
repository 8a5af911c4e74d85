// Evtero.IO: the SceneV2 text edits import it but take no type from it. Declared so those imports resolve.
namespace Evtero.IO { }
