/*
 * Owns the machine's feature list and finds features by identifier. Features come from the
 * constructor and, at OnInitialize, from each provider. On slot state init for a JSON-configured
 * game, the response goes first to the optional main data builder and then to every feature.
 * RunFeature starts a feature once and routes an optional skip token to TrySkip until the feature
 * finishes. The subscribe methods return tokens that remove their handler on Dispose.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components
{
    using Contracts;
    using Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
    using BRITEVEX.Machines.SlotEngine.Builders;
    using BRITEVEX.Machines.Slots.Components;
    using Evtero.Ext;
    using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;
    using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
    using BRITEVEX.Games.API.Model;
    using BRITEVEX.Machines.Networking.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using XLog;
    using Core.Controllers.Infra.Events;

    public class FeatureManagerComponent : SlotComponentBase
    {
        /// <summary>
        /// Queried once at initialization; the features they return are appended after the
        /// constructor's features.
        /// </summary>
        private readonly IEnumerable<IFeatureProvider> _featuresProviders;
        private readonly List<IFeature> _features = new List<IFeature>();
        /// <summary>
        /// Optional; when null, the builder steps in AnalyzeResponse are skipped.
        /// </summary>
        private readonly DataBuilder _mainBuilder;

        private static readonly Logger Log = LogManager.Default.GetLogger("FeatureManagerComponent");

        public FeatureManagerComponent(IEnumerable<IFeature> features, IEnumerable<IFeatureProvider> featuresProviders, DataBuilder mainBuilder = null)
        {
            _features.AddRange(features);
            _featuresProviders = featuresProviders;
            _mainBuilder = mainBuilder;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            foreach (var featuresProvider in _featuresProviders)
            {
                _features.AddRange(featuresProvider.GetFeatures());
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            if(e is SlotStateInitEvent slotStateInitEvent)
            {
                // Only JSON-configured games analyse the init response here.
                if(GameModel.IsJsonConf(ResourceId))
                {
                    AnalyzeResponse(slotStateInitEvent.CurrentResponse);
                }
            }

            return base.HandleEvent(e);
        }

        public void AnalyzeResponse(SpinResponseEx spinResponse)
        {
            // The main builder gets the environment and the response before any feature sees the
            // response.
            _mainBuilder?.SetGameEnvironment(GameEnvironment);
            _mainBuilder?.Build(spinResponse);
            foreach (var feature in _features)
            {
                feature.OnSpinResponse(spinResponse);
            }
        }

        public FeatureStatusInfo GetFeatureState(FeatureIdentifier featureIdentifier)
        {
            // The info wraps the live status object, so its State follows later changes.
            return new FeatureStatusInfo(GetFeatureByIdentifier(featureIdentifier).Status);
        }

        public void RunFeature(FeatureIdentifier featureIdentifier, CancellationToken featureSkipToken = default(CancellationToken))
        {
            var feature = GetFeatureByIdentifier(featureIdentifier);
            // A feature already in Ran is not restarted; the call logs an error and returns.
            if (feature.Status.State == FeatureState.Ran)
            {
                Log.Error(SYDENOR.Common.Logging.LogCategory.Machine, $"The feature with id '{featureIdentifier}' in '{GameId}' is already started.");
                return;
            }

            // A default token cannot be cancelled, so TrySkip is never hooked; otherwise
            // cancelling the token calls TrySkip.
            var unsubscribeToken = featureSkipToken.Register(feature.TrySkip);
            Action featureFinishedAction = null;
            // Declared first and assigned after so the lambda can remove itself from Finished. It
            // also drops the skip registration, so a later cancel does not skip a finished
            // feature.
            featureFinishedAction = () =>
            {
                feature.Status.Finished -= featureFinishedAction;
                unsubscribeToken.Dispose();
            };
            feature.Status.Finished += featureFinishedAction;
            // Handlers are attached before Run so a Finished raised inside Run is seen.
            feature.Run();
        }

        public IDisposable SubscribeOnFeatureFinished(FeatureIdentifier featureIdentifier, Action featureFinishedAction)
        {
            var feature = GetFeatureByIdentifier(featureIdentifier);
            feature.Status.Finished += featureFinishedAction;
            // The returned token removes this exact delegate from Finished.
            return new FeatureEventUnsubscribeToken(() => feature.Status.Finished -= featureFinishedAction);
        }

        protected override void OnDispose()
        {
            _mainBuilder.DisposeIfNotNull();
            base.OnDispose();
        }

        public IDisposable SubscribeOnFeatureStarted(FeatureIdentifier featureIdentifier, Action featureStartedAction)
        {
            var feature = GetFeatureByIdentifier(featureIdentifier);
            feature.Status.Started += featureStartedAction;
            return new FeatureEventUnsubscribeToken(() => feature.Status.Started -= featureStartedAction);
        }

        private IFeature GetFeatureByIdentifier(FeatureIdentifier featureIdentifier)
        {
            // Exactly one feature must match. None or several throws InvalidOperationException, so
            // duplicate identifiers from providers fail at the first lookup.
            var features = _features.Where(f => f.Identifier.Equals(featureIdentifier)).ToArray();
            if (features.Length == 0)
            {
                throw new InvalidOperationException($"There is no feature with id '{featureIdentifier}' in machine {GameId}");
            }
            if (features.Length > 1)
            {
                throw new InvalidOperationException($"There is several feature with id '{featureIdentifier} in machine {GameId}'");
            }
            return features[0];
        }
    }
}
