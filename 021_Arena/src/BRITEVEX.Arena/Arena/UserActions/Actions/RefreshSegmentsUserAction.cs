/*
 * Handles RefreshFeatureByInApp messages in two steps. It first publishes a payload-less
 * "RefreshFeatureByInApp" event on the "InApps" channel, then asks the segmentation update command
 * to refresh the InApp game feature. The update command is called without await, so the returned
 * default result does not wait for the refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using SM.Segmentation.API.Commands;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class RefreshSegmentsUserAction : UserActionBase
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IEventBusPublisher _eventBusPublisher;

        public RefreshSegmentsUserAction(ICommandFactory commandFactory, IEventBusPublisher eventBusPublisher)
        {
            _commandFactory = commandFactory;
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.RefreshFeatureByInApp;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource)
        {
            _eventBusPublisher.PublishSimple("InApps", "RefreshFeatureByInApp");
            
            // The update runs after the event is published, and a new single-item feature list is
            // built on each call.
            _commandFactory.Get<IUpdateSpecificFeaturesCommand>()
                .Execute(new List<GameFeature> { GameFeature.InApp } );
            
            return Task.FromResult(ActionResult.Default);
        }
    }
}
