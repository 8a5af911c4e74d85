/*
 * Starts the trivia teaser feature once the game features are known. Start subscribes to the
 * FeaturesReady event. When a feature set that includes TriviaTeaser arrives, OnFeaturesReady
 * builds the root controller through the orchestrator, adds it and drops the subscription, so the
 * controller is created only once. Dispose undoes both steps, whichever state has been reached.
 */
using System;
using Autofac;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Arena.TriviaTeaser
{
    public class TriviaTeaserFeatureStarter : IModuleStartable, IDisposable
    {
        //-------------------------------------------------------------
        // Methods (Public)
        //-------------------------------------------------------------
        public TriviaTeaserFeatureStarter(ModulesOrchestrator modulesOrchestrator, IEventBusSubscriber eventBusSubscriber)
        {
            _modulesOrchestrator = modulesOrchestrator;
            _eventBusSubscriber = eventBusSubscriber;
        }

        public void Start()
        {
            _eventBusSubscription = _eventBusSubscriber.Subscribe<GameFeatures>("General", "FeaturesReady", OnFeaturesReady);
        }

        public void Dispose()
        {
            _eventBusSubscription.DisposeIfNotNull();

            if (_triviaTeaserRootController != null)
            {
                // Only a created controller is removed; if the feature never arrived there is
                // nothing to remove.
                _modulesOrchestrator.RemoveController(_triviaTeaserRootController);
            }
        }

        //-------------------------------------------------------------
        // Methods (Private)
        //-------------------------------------------------------------
        private void OnFeaturesReady(GameFeatures features)
        {
            // Without the feature the subscription is kept, so a later FeaturesReady event can
            // still start it.
            if (features.Contains(GameFeature.TriviaTeaser))
            {
                CreateRootController();

                _eventBusSubscription.DisposeIfNotNull();
            }
        }

        private void CreateRootController()
        {
            var controllerFactory = _modulesOrchestrator.ComponentContext.Resolve<BRITEVEX.AutofacExtensions.Factories.ControllerFactory>();
            // The factory is resolved from the orchestrator's container, and the controller is
            // given the root view context before it is built.
            _triviaTeaserRootController = controllerFactory.CreateEx<TriviaTeaserRootController>().WithContext(_modulesOrchestrator.RootViewContext).Build();
            _modulesOrchestrator.AddController(_triviaTeaserRootController);
        }

        //-------------------------------------------------------------
        // Fields (Private)
        //-------------------------------------------------------------
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private IDisposable _eventBusSubscription;
        private TriviaTeaserRootController _triviaTeaserRootController;
    }
}
