/*
 * Runs the tutorials data update command only when the segmentation profile from an earlier step
 * includes the Tutorials feature.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.API;
using BRITEVEX.Tutorial.Api.Command;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class TutorialExtender : TaskResultNodeBase
    {
        private readonly IUpdateTutorialsDataCommand _updateTutorialsDataCommand;

        public TutorialExtender(IUpdateTutorialsDataCommand updateTutorialsDataCommand)
        {
            _updateTutorialsDataCommand = updateTutorialsDataCommand;
        }
        
        public override async Task Execute()
        {
            var featureModel = GetResult(RepositoryNames.SegmentationProfile) as SegmentationProfile;

            // A missing profile is treated the same as a missing feature: the step finishes
            // quietly without running the command.
            if (featureModel != null && featureModel.Contains(GameFeature.Tutorials))
            {
                await _updateTutorialsDataCommand.Execute();
            }
        }
    }
}
