/*
 * Builds the relogin chain for the "Authenticated" scope. IReloginExecutor resolves to a
 * synchronization decorator that wraps the named ReloginExecutor. Two request-conveyor steps
 * handle lost sessions and relogin after long idle.
 */
using ApiCommunication.API.Infra.Conveyor;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena.Login;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Messaging;
using BRITEVEX.Relogin.API;

namespace BRITEVEX.Arena.CompositionModules
{
	public class ReloginModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			// This type is registered only under the name, so the decorator below is the sole
			// default IReloginExecutor. Consumers therefore never receive the bare executor.
			builder.RegisterType<ReloginExecutor>()
				   .Named<IReloginExecutor>("ReloginExecutor")
				   .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<ReloginExecutorSynchronizationDecorator>()
				   .WithParameter(ResolvedParameter.ForNamed<IReloginExecutor>("ReloginExecutor"))
				   .As<IReloginExecutor>()
				   .InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<MessagingReloginExecutor>().As<IMessagingReloginExecutor>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<LostSessionHandlingRequestConveyorStep>().As<IRequestConveyorStep>().InstancePerMatchingLifetimeScope("Authenticated");
			// Resolving IEnumerable<IRequestConveyorStep> lists the steps in registration order,
			// so swapping these two lines swaps their order.
			builder.RegisterType<ReloginAfterLongIdleRequestConveyorStep>().As<IRequestConveyorStep>().InstancePerMatchingLifetimeScope("Authenticated");
		}
	}
}
