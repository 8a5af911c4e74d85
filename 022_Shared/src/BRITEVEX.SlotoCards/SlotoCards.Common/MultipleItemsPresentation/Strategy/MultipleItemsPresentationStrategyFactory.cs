/*
 * Turns presentation settings into a configured strategy object. PresentationType selects the
 * class: CircleLinkedPair gives CircleLinkedPairStrategy and LinearLeftRight gives
 * LinearLeftRightStrategy. Both strategies get the same injected calculator and animation awaiter.
 * Null settings, or any other presentation type, are logged as errors and give null instead of an
 * exception. Callers must therefore check the result.
 */
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Calculation;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy.Circle;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy.Linear;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Tools;
using XLog;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy
{
    internal class MultipleItemsPresentationStrategyFactory : IMultipleItemsPresentationStrategyFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MultipleItemsPresentationStrategyFactory), null);
        private readonly IMultipleItemsPresentationCalculator _presentationCalculator;
        private readonly IMultipleItemsPresentationAnimationAwaiter _animationAwaiter;

        public MultipleItemsPresentationStrategyFactory(IMultipleItemsPresentationCalculator presentationCalculator,
            IMultipleItemsPresentationAnimationAwaiter animationAwaiter)
        {
            _presentationCalculator = presentationCalculator;
            _animationAwaiter = animationAwaiter;
        }

        public IMultipleItemsPresentationStrategy CreatePresentationStrategy(
            MultipleItemsPresentationSettings settings)
        {
            if (settings == null)
            {
                Log.Error("Missing settings.", null);
                return null;
            }

            // Stays null when PresentationType matches neither case, which sends control to the
            // unsupported-settings branch below.
            IMultipleItemsPresentationStrategy strategy = null;

            switch (settings.PresentationType)
            {
                case MultipleItemsPresentationType.CircleLinkedPair:
                    strategy = new CircleLinkedPairStrategy(_presentationCalculator, _animationAwaiter);
                    break;
                case MultipleItemsPresentationType.LinearLeftRight:
                    strategy = new LinearLeftRightStrategy(_presentationCalculator, _animationAwaiter);
                    break;
            }

            if (strategy == null)
            {
                Log.Error("settings does not supported.", null);
                return null;
            }

            // The strategy is configured with the same settings before it is returned, so callers
            // receive it ready to use.
            strategy.Configure(settings);

            return strategy;
        }
    }
}
