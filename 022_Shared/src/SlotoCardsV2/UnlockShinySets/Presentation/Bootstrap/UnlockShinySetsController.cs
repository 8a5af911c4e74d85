/*
 * Root controller of the module: it builds the feature when started and disposes of it when
 * stopped or disposed.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    using BRITEVEX.Viper;

    public class UnlockShinySetsController : ControllerBase
    {
        private readonly IUnlockShinySetsFeatureBuilder _featureBuilder;

        private PresentationRoot _feature;

        public UnlockShinySetsController(IUnlockShinySetsFeatureBuilder featureBuilder)
        {
            _featureBuilder = featureBuilder;
        }

        /// <summary>
        /// No setup is needed before OnStart builds the feature.
        /// </summary>
        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _feature = _featureBuilder.BuildFeature(true);
        }

        protected override void OnStop()
        {
            DisposeFeature();
        }

        protected override void OnDispose()
        {
            DisposeFeature();
        }

        private void DisposeFeature()
        {
            // The null check makes a second call a no-op, so Stop followed by Dispose releases the
            // feature only once.
            if (_feature != null)
            {
                _feature.Dispose();
                _feature = null;
            }
        }
    }
}
