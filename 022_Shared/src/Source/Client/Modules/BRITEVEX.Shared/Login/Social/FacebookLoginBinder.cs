/*
 * Connects a login screen's "connect to Facebook" event to a Facebook login flow, and registers
 * the login binder, the event-bus command and the social login command with Autofac. Bind stores
 * the login parameters and subscribes to the event. When the event fires, the handler shows the
 * IDFA prompt, runs a FacebookLoginController in a child view of the parent controller and calls
 * OnLoginCompleted when a user comes back.
 */
using System;
using Autofac;
using EventBus.Extensions.Commands;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Idfa.API.Events;
using BRITEVEX.SocialLogin.API.Command;
using BRITEVEX.SocialLogin.API.Controller;
using SocialNetwork.Features;

namespace BRITEVEX.Shared.Login.Social
{
    public class FacebookLoginBinder : IConnectToLoginModeBinder
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly GenericCommandProxy _commandProxy;
        /// <summary>
        /// Set by Bind and read by LoginToFacebook. A later Bind with a Facebook-aware object
        /// replaces it, so the handler always uses the most recent parameters.
        /// </summary>
        private LoginParams _loginParams;

        public FacebookLoginBinder(IControllerFactory controllerFactory, IOverlayFactory overlayFactory,
            GenericCommandProxy commandProxy)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _commandProxy = commandProxy;
        }

        public void Bind(LoginParams loginParams)
        {
            // Only objects that implement IConnectToFacebookAware are hooked; for any other object
            // Bind does nothing and _loginParams is left as it was.
            var connectToLoginModeAware = loginParams.ConnectToLoginModeAware as IConnectToFacebookAware;

            if (connectToLoginModeAware != null)
            {
                _loginParams = loginParams;
                connectToLoginModeAware.ConnectToFacebook += LoginToFacebook;
            }
        }

        async private void LoginToFacebook()
        {
            var controller = _loginParams.Parent;
            var loginSource = _loginParams.LoginSource;

            // The parent or its view may already be gone when the event fires, so nothing is shown
            // in that case.
            if (!controller.IsAlive() || !controller.ViewContext.IsAlive)
            {
                return;
            }

            var showIdfaParams = new ShowIdfaCommandParams {ViewContext = controller.ViewContext, StopToken = controller.StopToken};

            await _commandProxy.Execute("IdfaTopic", "ShowIdfa", showIdfaParams);

            // Checked again because the parent may have been stopped while the IDFA prompt was
            // awaited.
            if (!controller.IsAlive() || !controller.ViewContext.IsAlive)
            {
                return;
            }

            var tokenResult = await controller.CreateAndAddController<FacebookLoginController, SocialNetworkUser>(
                _controllerFactory,
                _overlayFactory,
                c =>
                {
                    c.Source = loginSource;
                    c.IgnoreCachedToken = true;
                }, viewContext: controller.ViewContext.CreateChild());

            // OnLoginCompleted is called only when the login outcome reports completion and
            // carries a non-null user.
            if (tokenResult.IsCompleted && tokenResult.Result != null)
            {
                controller.OnLoginCompleted();
            }
        }
    }

    public class RenvatraSocialLoginModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<FacebookLoginBinder>().As<IConnectToLoginModeBinder>();
            builder.RegisterType<BoundLoginController>().ExternallyOwned();

            // The command binder is a single instance, while the command is exposed both as
            // IEventBusCommand and as its own type.
            builder.RegisterType<Command.FacebookLoginCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<Command.FacebookLoginCommand>().As<IEventBusCommand>().AsSelf();

            builder.RegisterType<Command.FacebookSocialLoginCommand>().As<ISocialLoginCommand>();
        }
    }
}
