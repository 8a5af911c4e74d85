/*
 * Starts a Facebook login as an ISocialLoginCommand. It finds the orchestrator root named in the
 * parameters and adds a FacebookLoginController under it, returning that controller's task. Unlike
 * the event-bus command, there is no IDFA step and IgnoreCachedToken is not set here.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.SocialLogin.API.Command;
using SocialNetwork.Features;
using XLog;

namespace BRITEVEX.Shared.Login.Social.Command
{
    public class FacebookSocialLoginCommand : ISocialLoginCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("FacebookSocialLoginCommand");
        private readonly ModulesOrchestrator _orchestrator;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IControllerFactory _controllerFactory;

        public FacebookSocialLoginCommand(ModulesOrchestrator orchestrator,
            IOverlayFactory overlayFactory,
            IControllerFactory controllerFactory)
        {
            _orchestrator = orchestrator;
            _overlayFactory = overlayFactory;
            _controllerFactory = controllerFactory;
        }

        public Task Execute(SocialLoginParams param)
        {
            var root = _orchestrator.GetByTag(param.RootName);

            if (root == null)
            {
                Log.Error("Root " + param.RootName + " for social login didn't find. Source: " + param.Source);
                // A missing root is logged and an already completed task is returned, so callers
                // can still await without a login taking place.
                return TaskUtils.CompletedTask;
            }

            // The returned task is the controller's own, so awaiting Execute waits for the
            // Facebook login to finish.
            return root.CreateAndAddController<FacebookLoginController, SocialNetworkUser>
                (_controllerFactory, _overlayFactory, c => c.Source = param.Source);
        }
    }
}
