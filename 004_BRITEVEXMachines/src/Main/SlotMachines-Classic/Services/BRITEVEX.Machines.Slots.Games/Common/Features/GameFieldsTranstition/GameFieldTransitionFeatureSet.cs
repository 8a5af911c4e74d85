/*
 * Assembles the reel-transition feature from the shared config: a detector deciding when it runs,
 * a data builder, an action source, and a resource monitor that tracks the transition window
 * scene. Each factory method passes the same config, so values such as the progressive id and the
 * threshold reach the detector and the builders alike.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition {
    public class GameFieldTransitionFeatureSet : FeatureSetBase {
        protected readonly GameFieldTransitionInitialConfig InitialConfig;

        public GameFieldTransitionFeatureSet(GameFieldTransitionInitialConfig initialConfig) {
            InitialConfig = initialConfig;
        }

        #region Overrides of FeatureSetBase

        public override string Id => "TransitionFeature";

        protected override FeatureDetectorBase CreateFeatureDetector() {
            // Fires only when the spin is not the last free spin and at least one of these holds:
            // the slot is starting, this is the first free spin, a MULTI_ENGINE win was triggered,
            // or the field progress both moved and crossed MaxCollectibleProgressValue on this
            // spin.
            return new CompositeFeatureDetector(new FeatureDetectorBase[] {
                    new CompositeFeatureDetector(new FeatureDetectorBase[] {
                            new StartSlotFeatureDetector(),
                            new IsFirstFreeSpinFeatureDetector(),
                            new FeatureTriggerByWinTypeDetector(FeaturesType.MULTI_ENGINE),
                            new CompositeFeatureDetector(new FeatureDetectorBase[] {
                                    new GameFieldTransitionProgressCollectedDetector(InitialConfig.GameFieldsProgressiveId, InitialConfig.MaxCollectibleProgressValue),
                                    new ProgressMoveDetector(InitialConfig.GameFieldsProgressiveId)
                                }, ConditionMode.AllReturnTrue)
                        }, ConditionMode.AnyReturnsTrue),
                    new InvertDetector(new IsLastFreeSpinFeatureDetector())
                }, ConditionMode.AllReturnTrue);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder() {
            return new GameFieldTransitionDataBuilder(InitialConfig, null);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource() {
            return new GameFieldTransitionActionSource(InitialConfig);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor() {
            return new ResourceMonitors.SimpleResourceMonitor( new []{ InitialConfig.TransitionWindowResourcePath} );
        }
        #endregion
    }
}
