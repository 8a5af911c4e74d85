/*
 * User action for in-app messages. It accepts only OpenBakery messages, and only while the
 * BakeryMain feature is enabled for the user's segment. It handles them by publishing
 * BakeryOpenMainScreen on the "BRITEVEX.Bakery" channel and finishing at once with the default
 * result.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Bakery.Commands;
using BRITEVEX.InApp.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Bakery
{
    public class OpenBakeryAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenBakeryAction(IFeatureProvider featureProvider, IEventBusPublisher eventBusPublisher)
        {
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
        }

        /// <summary>
        /// Because the feature check is here, a disabled bakery makes the action decline the
        /// message rather than accept it and do nothing.
        /// </summary>
        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OpenBakery &&
                   _featureProvider.IsSegmentIdEnabled(GameFeature.BakeryMain);
        }

        /// <summary>
        /// Ignores controller, message and source, and returns a completed task, so callers never
        /// wait on the bakery screen.
        /// </summary>
        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            _eventBusPublisher.PublishSimple("BRITEVEX.Bakery", "BakeryOpenMainScreen");
            
            return Task.FromResult(ActionResult.Default);
        }
    }
}
