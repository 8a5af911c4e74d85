/*
 * Reports the unlock-feature loading step to the application loading aggregator. Then, only when
 * the segmentation profile contains UnlockFeatures, it runs the "InitUnlockFeaturesData" command
 * on "SM.UnlockFeature".
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Load.Interfaces;
using BRITEVEX.EventBusExtensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.Shared.ApplicationLoading;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UnlockFeaturesLoaderExtender : TaskResultNodeBase
    {
        private readonly GenericCommandProxy _commandProxy;
        private readonly ApplicationLoadingEventAggregator _appLoadingEventAggregator;

        public UnlockFeaturesLoaderExtender(GenericCommandProxy commandProxy, 
			                                ApplicationLoadingEventAggregator appLoadingEventAggregator)
        {
            _commandProxy = commandProxy;
	        _appLoadingEventAggregator = appLoadingEventAggregator;
        }
        
	    private Task InitUnlockFeatures(SegmentationProfile featuresModel)
        {
	        // The progress step is raised before the feature check, so it is reported even when
	        // the feature is off.
	        _appLoadingEventAggregator.UpdateLoadingProgress.Raise(ApplicationLoadingStep.LoadingUnlockFeatureInfo);

            // featuresModel must be non-null here. Unlike TutorialExtender, this method does not
            // check for null.
            if (!featuresModel.Contains(GameFeature.UnlockFeatures))
				return TaskUtils.CompletedTask;

            // The command's task is returned directly and awaited by Execute, so any failure in it
            // reaches the load step.
            return _commandProxy.Execute("SM.UnlockFeature", "InitUnlockFeaturesData", null);
        }

        public override async Task Execute()
        {
	        // The as-cast gives null if SegmentationProfile is missing, and that null goes
	        // straight into InitUnlockFeatures.
	        var featuresModel = GetResult(RepositoryNames.SegmentationProfile) as SegmentationProfile;
			await InitUnlockFeatures(featuresModel);
        }
    }
}
