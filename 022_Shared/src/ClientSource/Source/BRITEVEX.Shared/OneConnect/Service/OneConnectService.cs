/*
 * Exposes the OneConnect feature flag to IOneConnectService consumers by forwarding to the
 * injected filter on every read.
 */
namespace BRITEVEX.Shared.OneConnect.Service
{
    public class OneConnectService : IOneConnectService
    {
        private readonly OneConnectFeatureFilter _featureFilter;

        public bool IsFeatureEnabled
        {
            get { return _featureFilter.IsFeatureEnabled; }
        }

        public OneConnectService(OneConnectFeatureFilter featureFilter)
        {
            _featureFilter = featureFilter;
        }
    }
}
