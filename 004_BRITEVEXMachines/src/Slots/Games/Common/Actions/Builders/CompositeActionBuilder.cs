/*
 * Combines a plain action builder with a feature-conditioned builder that writes into that same
 * builder. The factories create a parallel, series or quick series builder and wrap it in a
 * FeatureActionBuilder. Ordinary adds and feature adds therefore land in one list in call order,
 * and a single Build combines them. The constructor is private, so the three factories are the
 * only way to obtain an instance.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public sealed class CompositeActionBuilder : ICompositeActionBuilder
    {
        private readonly IActionBuilder _actionBuilder;
        private readonly IFeatureActionBuilder _featureActionBuilder;

        /// <summary>
        /// The factories pass the same builder both as the target here and as the one
        /// FeatureActionBuilder writes into.
        /// </summary>
        private CompositeActionBuilder(IActionBuilder actionBuilder, IFeatureActionBuilder featureActionBuilder)
        {
            _actionBuilder = actionBuilder;
            _featureActionBuilder = featureActionBuilder;
        }

        /// <summary>
        /// Each factory call creates a fresh inner builder, so separate composites never share
        /// actions.
        /// </summary>
        public static ICompositeActionBuilder CreateParallelActionBuilder(FeaturesEventDto featuresEventDto)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            return new CompositeActionBuilder(actionBuilder, new FeatureActionBuilder(actionBuilder, featuresEventDto));
        }

        public static ICompositeActionBuilder CreateSeriesActionBuilder(FeaturesEventDto featuresEventDto)
        {
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            return new CompositeActionBuilder(actionBuilder, new FeatureActionBuilder(actionBuilder, featuresEventDto));
        }

        public static ICompositeActionBuilder CreateQuickSeriesActionBuilder(FeaturesEventDto featuresEventDto)
        {
            var actionBuilder = QuickSeriesActionBuilder.CreateActionBuilder();
            return new CompositeActionBuilder(actionBuilder, new FeatureActionBuilder(actionBuilder, featuresEventDto));
        }

        #region IActionBuilder

        /// <summary>
        /// Returns this composite rather than the inner builder, so a chain keeps access to the
        /// feature methods.
        /// </summary>
        public IActionBuilder Add(AbstractIntervalAction action)
        {
            _actionBuilder.Add(action);
            return this;
        }

        public void Add(IReadOnlyCollection<AbstractIntervalAction> actions)
        {
            _actionBuilder.Add(actions);
        }

        public void AddIf(bool condition, AbstractIntervalAction action)
        {
            _actionBuilder.AddIf(condition, action);
        }

        public void AddIf(bool condition, IReadOnlyCollection<AbstractIntervalAction> actions)
        {
            _actionBuilder.AddIf(condition, actions);
        }

        public void AppendBuilder(IActionBuilder actionBuilder)
        {
            _actionBuilder.AppendBuilder(actionBuilder);
        }

        /// <summary>
        /// Delegates to the inner builder, so a base builder's list is cleared and the result keeps
        /// its parallel, series or quick series kind.
        /// </summary>
        public AbstractIntervalAction Build()
        {
            return _actionBuilder.Build();
        }

        public AbstractIntervalAction Build(params AbstractIntervalAction[] actions)
        {
            return _actionBuilder.Build(actions);
        }

        public AbstractIntervalAction Build(List<AbstractIntervalAction> actions)
        {
            return _actionBuilder.Build(actions);
        }

        #endregion

        #region IFeatureActionBuilder

        /// <summary>
        /// Feature methods append to the inner builder only if the event data reports the feature
        /// as available; otherwise the builder is left unchanged.
        /// </summary>
        public void AddSetIfFeatureAvailable(string featureId, string animationId)
        {
            _featureActionBuilder.AddSetIfFeatureAvailable(featureId, animationId);
        }

        public void AddActionIfFeatureAvailable(string featureId, AbstractIntervalAction action)
        {
            _featureActionBuilder.AddActionIfFeatureAvailable(featureId, action);
        }

        public void AddActionIfAnyFeatureAvailable(string[] featureIds, AbstractIntervalAction action)
        {
            _featureActionBuilder.AddActionIfAnyFeatureAvailable(featureIds, action);
        }

        public void AddSetIf(bool condition, string featureId, string animationId)
        {
            _featureActionBuilder.AddSetIf(condition, featureId, animationId);
        }

        #endregion
    }
}
