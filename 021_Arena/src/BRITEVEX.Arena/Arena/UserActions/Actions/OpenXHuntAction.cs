/*
 * Opens XHunt screens for the three XHunt quest message actions by sending an "OpenXHunt" command
 * with an XHuntContext to the "SM.XHunt" module through the generic command proxy. CanExecute
 * claims a message only when the XHunt feature id is enabled. Execute returns early if the
 * controller or its view context is no longer alive. It then opens XHunt only when the injected
 * observable view context can show. MessageActionToOpenTarget picks the screen: story maps to
 * onboarding, challenge to challenge and editor to editor.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View.Communication;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.InApp.Commands;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.XHunt.API.Communication.Events;
using BRITEVEX.XHunt.API.Context;
using BRITEVEX.XHunt.Api.Context;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenXHuntAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;
        private readonly IFeatureProvider _featureProvider;
        private readonly IObservableViewContext _viewContext;
        private readonly GetFilteredInAppsCommand _getFilteredInAppsCommand;

        public OpenXHuntAction(GenericCommandProxy commandProxy, 
            IFeatureProvider featureProvider,
            IObservableViewContext viewContext)
        {
            _commandProxy = commandProxy;
            _featureProvider = featureProvider;
            _viewContext = viewContext;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            // The feature check comes first, so the action comparisons are skipped when XHunt is
            // off.
            return _featureProvider.IsFeatureIdEnabled(GameFeatureString.XHunt)
                   && (message.Data.Action == MessageAction.OpenXHuntQuestStory 
                       || message.Data.Action == MessageAction.OpenXHuntQuestEditor
                       || message.Data.Action == MessageAction.OpenXHuntQuestChallenge);
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource)
        {
            // Returning here means no context is built and no command is sent for a controller
            // that has already gone away.
            if (!controller.IsAlive() || !controller.ViewContext.IsAlive)
            {
                return ActionResult.Default;
            }
            
            // When the shared view context cannot show, the method still returns the default
            // result, so the request is dropped rather than kept for later.
            if (_viewContext.CanViewContextShow)
            {
                var xHuntOpenTarget = MessageActionToOpenTarget(message.Data.Action);

                var source = actionSource.ToAnalyticsName();
                // The context is built on the injected view context, not on the calling
                // controller's. It carries the analytics name of the action source, an empty
                // string and the chosen target.
                var context = new XHuntContext(_viewContext.ViewContext, source, string.Empty, xHuntOpenTarget);
	
                await _commandProxy.Execute<IXHuntContext>("SM.XHunt",
                    "OpenXHunt", context);
            }
            
            return ActionResult.Default;
        }
        
        /// <summary>
        /// Example: OpenXHuntQuestEditor gives Editor. Any action outside the three, which
        /// CanExecute would reject, falls back to Onboarding, the same as the story action.
        /// </summary>
        private XHuntOpenTarget MessageActionToOpenTarget(MessageAction action)
        {
            switch (action)
            {
                case MessageAction.OpenXHuntQuestStory:
                    return XHuntOpenTarget.Onboarding;
                case MessageAction.OpenXHuntQuestChallenge:
                    return XHuntOpenTarget.Challenge;
                case MessageAction.OpenXHuntQuestEditor:
                    return XHuntOpenTarget.Editor;
                default:
                    return XHuntOpenTarget.Onboarding;
            }
        }
        
    }
}
