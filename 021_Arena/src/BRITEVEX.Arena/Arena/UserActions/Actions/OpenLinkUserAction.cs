/*
 * Handles in-app messages whose action is OpenLink by opening the message's action data as a URI
 * in the browser. Before browsing, the URL is offered to the injected resolvers in turn, and the
 * first one that reports support rewrites it. If no resolver matches, the raw action data is
 * browsed unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.UserMessages;
using SM.Utils.Extensions;
using SYDENOR.Common.Env;
using SYDENOR.Common.Extensions;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenLinkUserAction : UserActionBase
    {
        /// <summary>
        /// Resolvers are tried in the order the enumerable yields them, so when two support the
        /// same URL the earlier one wins.
        /// </summary>
        private readonly IEnumerable<IInAppUriResolver> _uriResolvers;
        
        private readonly IBrowser _browser;

        public OpenLinkUserAction(IEnumerable<IInAppUriResolver> uriResolvers, IBrowser browser)
        {
            _uriResolvers = uriResolvers;
            _browser = browser;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenLink == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            var url = message.ActionData;
            // FirstOrDefault yields null when the collection is empty or nothing matches, which
            // leaves url as the original ActionData.
            var uriResolver = _uriResolvers.FirstOrDefault(r => r.IsSupported(url));
            if (uriResolver != null)
            {
                url = uriResolver.Resolve(url);
            }
            
            _browser.BrowseUri(url);

            // The method returns an already completed task, so nothing waits on the browser.
            return Task.FromResult(ActionResult.Default);
        }
    }
}
