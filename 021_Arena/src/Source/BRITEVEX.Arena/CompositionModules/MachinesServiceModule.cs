/*
 * Wires the machines feature into the Autofac container. The machines service, model builder and
 * APIs live once per "Authenticated" lifetime scope, and IMachinesApi is served by a
 * MachinesDefaultListApi that is handed MachinesApi. Event-bus commands and their binders are
 * registered for machine updates and for machine badges. Register must run on the ContainerBuilder
 * before the container is built.
 */
using Autofac;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.EventBusExtensions.RequestCommands;
using BRITEVEX.Games.API.Api;
using BRITEVEX.Games.API.Service;
using BRITEVEX.Games.Api;
using BRITEVEX.Games.Builder;
using BRITEVEX.Games.Commands;
using BRITEVEX.Games.Commands.Badges;
using BRITEVEX.Games.Commands.UpdateMachines;
using BRITEVEX.Games.Contracts;
using BRITEVEX.Games.Service;
using BRITEVEX.Games.Settings;
using BRITEVEX.Payments.API.Contracts.Service;

namespace BRITEVEX.Arena.CompositionModules
{
	public class MachinesServiceModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			// Gives one instance per scope tagged "Authenticated", shared by that scope's
			// children. Resolving from a scope outside that tag fails in Autofac.
			builder.RegisterType<MachinesService>().As<IMachinesService>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<MachinesModelBuilder>().As<IMachinesModelBuilder>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<MachinesApi>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<MachinesDefaultListApi>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
			// The MachinesApi instance is passed as the typed IMachinesApi constructor argument of
			// MachinesDefaultListApi. This lambda registration exposes only IMachinesApi, so the
			// inner Resolve<MachinesDefaultListApi> uses the AsSelf registration above.
			builder.Register<MachinesDefaultListApi>(c =>
			                                         {
				                                         var apiImpl = c.Resolve<MachinesApi>();
				                                         return c.Resolve<MachinesDefaultListApi>(new TypedParameter(typeof(IMachinesApi), apiImpl));
			                                         }).As<IMachinesApi>();
			// No lifetime is given, so each resolve creates new settings.
			builder.RegisterType<MachinesDefaultListSettings>();
			
			// Binders from several modules share the IEventBusCommandsBinder service. Resolving
			// IEnumerable returns all of them, while a single Resolve returns only the last one
			// registered.
			builder.RegisterType<MachinesServiceEventBinder>().As<IEventBusCommandsBinder>().SingleInstance();
			
			builder.RegisterType<UpdateMachinesCommand>().AsSelf().As<IEventBusCommand>();
			// The parameter type, UnitSerializable, the command type and the two strings all go to
			// the RegisterCommand extension, which keys this registration.
			builder.RegisterCommand<UpdateMachinesByTypeCommandParams, EventBus.Events.Data.UnitSerializable, UpdateMachinesEventBusCommand>(
			                                                                                                                                 "SM.Machines",
			                                                                                                                                 "UpdateMachinesByGroupId");
			
			builder.RegisterType<MachinesBadgesService>().As<IMachinesBadgesService>().InstancePerMatchingLifetimeScope("Authenticated");
			// Unlike the badges service, the model builder is created anew for each resolve.
			builder.RegisterType<MachinesBadgesModelBuilder>().As<IMachinesBadgesModelBuilder>();
			builder.RegisterType<UpdateMachinesBadgesCommand>().AsSelf().As<IEventBusCommand>();
			builder.RegisterType<MachinesBadgesCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
		}
	}
}
