// Evtero.SceneV2.ParticleSceneObject imports this namespace (another engine version's name) but uses none of its types; declared for the using directive.
namespace Evtero.XmlData
{
}
