/*
 * Handles the event-bus "LoginToFacebook" command. It finds the orchestrator root named in the
 * parameters, shows the IDFA prompt through the command proxy and rechecks that the root is still
 * alive. It then runs a FacebookLoginController under that root with the cached token ignored, and
 * stores the controller's SocialNetworkUser as the command result. The binder maps the command
 * name on the "SM.SocialLogin" topic to this class.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Idfa.API.Events;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.SocialLogin.API.Command;
using SocialNetwork.Features;
using XLog;

namespace BRITEVEX.Shared.Login.Social.Command
{
    public class FacebookLoginCommand : EventBusCommand<SocialLoginParams>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("FacebookLoginCommand");
        private readonly ModulesOrchestrator _orchestrator;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly GenericCommandProxy _commandProxy;

        public FacebookLoginCommand(ModulesOrchestrator orchestrator,
            IOverlayFactory overlayFactory,
            IControllerFactory controllerFactory,
            ResponseWithTopic responseWithTopic,
            IEventBusService eventBusService,
            GenericCommandProxy commandProxy) : base(responseWithTopic, eventBusService)
        {
            _orchestrator = orchestrator;
            _overlayFactory = overlayFactory;
            _controllerFactory = controllerFactory;
            _commandProxy = commandProxy;
        }

        async override protected Task ProcessCommand(SocialLoginParams param)
        {
            // When no root has this tag, the error is logged and the command ends with Result
            // unset.
            var root = _orchestrator.GetByTag(param.RootName);

            if (root == null)
            {
                Log.Error("Root " + param.RootName + " for social login didn't find. Source: " + param.Source);
                return;
            }

            var showIdfaParams = new ShowIdfaCommandParams {ViewContext = root.ViewContext, StopToken = root.StopToken};

            // The IDFA prompt is awaited first and shown in the root's view context, so the
            // Facebook login only begins after it finishes.
            await _commandProxy.Execute("IdfaTopic", "ShowIdfa", showIdfaParams);

            // The root or its view may have been stopped while the prompt was open; in that case
            // nothing more runs and Result stays unset.
            if (!root.IsAlive() || !root.ViewContext.IsAlive)
            {
                return;
            }

            var facebookLoginResult = await root.CreateAndAddController<FacebookLoginController, SocialNetworkUser>
                (_controllerFactory, _overlayFactory, c =>
                {
                    c.Source = param.Source;
                    // Forces a fresh Facebook login instead of reusing a stored token.
                    c.IgnoreCachedToken = true;
                });

            // Result is copied only when the controller's outcome reports IsCompleted; otherwise
            // it keeps its previous value.
            if (facebookLoginResult.IsCompleted)
            {
                Result = facebookLoginResult.Result;
            }
        }
    }

    /// <summary>
    /// Subscribes on the "SM.SocialLogin" topic and routes "LoginToFacebook" to
    /// FacebookLoginCommand.
    /// </summary>
    public class FacebookLoginCommandBinder : GenericCommandBinder
    {
        public FacebookLoginCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "SM.SocialLogin")
        {
            Bind("LoginToFacebook").To<FacebookLoginCommand>().Build();
        }
    }
}
