/*
 * Updates registered modules according to the segmentation profile published earlier, then
 * publishes a "ModulesReady" marker whose fresh object only signals that the update finished.
 */
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Bootstrap;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class ModulesRegistratorExtender : TaskResultNodeBase
    {
        private readonly ModulesUpdaterHandler _modulesUpdaterHandler;
        private readonly IComponentContext _componentContext;

        public ModulesRegistratorExtender(ModulesUpdaterHandler modulesUpdaterHandler, IComponentContext componentContext)
        {
            _modulesUpdaterHandler = modulesUpdaterHandler;
            _componentContext = componentContext;
            // Done at construction, so the handler already holds the container context before
            // Execute runs.
            _modulesUpdaterHandler.SetComponentContext(_componentContext);
        }

        public override async Task Execute()
        {
            var featuresModel = GetResult("SegmentationProfile") as SegmentationProfile;
            await _modulesUpdaterHandler.UpdateModulesBySegments(featuresModel);

            SetResult("ModulesReady", new object());
        }
    }
}
