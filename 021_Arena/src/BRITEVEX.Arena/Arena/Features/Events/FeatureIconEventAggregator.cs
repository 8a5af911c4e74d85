/*
 * Holds a single event source that reports which feature icon was clicked; disposing the
 * aggregator disposes that source.
 */
using BRITEVEX.Shared;
using Core.Events;

namespace BRITEVEX.Arena.Arena.Features.Events
{
    using UiConfigurations.Settings;

    public class FeatureIconEventAggregator : EventAggregatorBase
    {
        public readonly EventSource<FeatureIcon> FeatureIconClicked = new EventSource<FeatureIcon>();

        public override void Dispose() => this.FeatureIconClicked.Dispose();
    }
}
