using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SM.Segmentation.API.Commands
{
    public class GetSegmentIdsCommand : IGetSegmentIdsCommand
    {
        private readonly IFeatureProvider _featureProvider;

        public GetSegmentIdsCommand(IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        public async Task<GameFeature[]> Execute(IEnumerable<GameFeature> segmentIds)
        {
            if (segmentIds == null)
                throw new ArgumentNullException(nameof(segmentIds));

            await WaitForFeatures().ConfigureAwait(false);

            return segmentIds
                .Where(_featureProvider.IsSegmentIdEnabled)
                .Distinct()
                .ToArray();
        }

        private Task WaitForFeatures()
        {
            if (_featureProvider.IsFeaturesUpdated)
                return Task.CompletedTask;

            var updated = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action onUpdated = null;
            onUpdated = () =>
            {
                _featureProvider.FeatureUpdated -= onUpdated;
                updated.TrySetResult(true);
            };
            _featureProvider.FeatureUpdated += onUpdated;

            if (_featureProvider.IsFeaturesUpdated)
                onUpdated();

            return updated.Task;
        }
    }
}
