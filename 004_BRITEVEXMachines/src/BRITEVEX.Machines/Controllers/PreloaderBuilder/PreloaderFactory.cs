/*
 * Builds the default preloader by creating the "loading/scene.object" scene and wrapping it in a
 * Preloader; Build is virtual and can be overridden.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI.Controls;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Controllers.PreloaderBuilder
{

    public class PreloaderFactory : IPreloaderFactory
    {
        private readonly MachinesSceneFactory _resourceFactory;

        public PreloaderFactory(MachinesSceneFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }

        /// <summary>
        /// The as cast gives null if the created node is not a ContainerNode, and that null goes
        /// straight into Preloader.
        /// </summary>
        public virtual PreloaderBase Build() =>  new Preloader(_resourceFactory.CreateAndInitializeExt("loading/scene.object") as ContainerNode, null);
    }
}
