/*
 * Stubs of the params mapper, AppMonitor and a do-nothing login controller are registered in
 * Autofac. Each one adds its name to a list when activated. DependentActivationsModule is applied
 * after these registrations. Resolving the login controller then has to activate the params
 * mapper, then the app monitor, then the controller itself.
 */
using System.Collections.Generic;
using Autofac;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.Login.API.Controller;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using Xunit;

namespace Renvatra.Tests.Login
{
    // The login controller's dependent activations: the deeplink params mapper and the app monitor come alive before it.
    public class DependentActivationsModuleTests
    {
        /// <summary>
        /// A mapper stub with an empty Dispose, registered as a single instance.
        /// </summary>
        private class ParamsMapper : ParamsMapperBase
        {
            public ParamsMapper(RootEventAggregator rootEventAggregator) : base(rootEventAggregator)
            {
            }

            public override void Dispose()
            {
            }
        }

        /// <summary>
        /// A login controller built with nulls and empty lifecycle hooks; it is only resolved,
        /// never started.
        /// </summary>
        private class Login : LoginBaseController
        {
            public Login() : base(null, null)
            {
            }

            protected override void OnInitialize()
            {
            }

            protected override void OnStart()
            {
            }

            protected override void OnStop()
            {
            }

            protected override void OnDispose()
            {
            }
        }

        [Fact]
        public void ActivatingTheLoginController_ActivatesTheParamsMapperAndTheAppMonitorFirst()
        {
            var activated = new List<string>();
            var builder = new ContainerBuilder();
            // ParamsMapper's constructor takes RootEventAggregator; both aggregators are
            // registered as single instances.
            builder.RegisterType<RootEventAggregator>().SingleInstance();
            builder.RegisterType<AppEventAggregator>().SingleInstance();
            builder.RegisterType<ParamsMapper>().As<ParamsMapperBase>().SingleInstance()
                .OnActivated(_ => activated.Add("params mapper"));
            builder.RegisterType<AppMonitor>().SingleInstance().OnActivated(_ => activated.Add("app monitor"));
            // ExternallyOwned keeps the container from disposing the controller when the container
            // is disposed.
            builder.RegisterType<Login>().As<LoginBaseController>().ExternallyOwned()
                .OnActivated(_ => activated.Add("login"));
            // after the login controller: the module hooks the registration made before it
            new DependentActivationsModule().Register(builder);

            using (var container = builder.Build())
            {
                // Resolving only the login controller is enough to activate the other two.
                var login = container.Resolve<LoginBaseController>();

                Assert.IsType<Login>(login);
                // The expected order is params mapper, then app monitor, then login.
                Assert.Equal(new[] { "params mapper", "app monitor", "login" }, activated);
            }
        }
    }
}
