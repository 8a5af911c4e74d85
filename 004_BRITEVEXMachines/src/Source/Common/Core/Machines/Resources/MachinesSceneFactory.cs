/*
 * Scene factory that also keeps a typed reference to the machine resource factory it was built
 * with, so callers can reach machine-specific loading.
 */
using ContentSystem;
using ContentSystem.Resources;
using ContentSystem.Scenes;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Resources
{
    public class MachinesSceneFactory : SceneFactory
    {
        public readonly MachinesResourceFactory ResourceFactory;

        public MachinesSceneFactory(MachinesResourceFactory resourceFactory) : base(resourceFactory)
        {
            this.ResourceFactory = resourceFactory;
        }
    }
}
