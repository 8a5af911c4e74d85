/*
 * Registers the left side bar types with Autofac as externally owned, so the container never
 * disposes them. The panels model is shared within each lifetime scope tagged Authenticated, and
 * LeftPanelStarter is exposed only as IModuleStartable.
 */
using Autofac;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.LeftSideBar
{
	public class LeftSideBarModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<LeftPanelController>().ExternallyOwned();
			builder.RegisterType<LeftPanelRestartableController>().ExternallyOwned();
			builder.RegisterType<LeftPanelPriorityOrganizer>().ExternallyOwned();
			builder.RegisterType<LeftPanelSettings>().ExternallyOwned();
			builder.RegisterType<LeftSidePanelsModel>()
					.InstancePerMatchingLifetimeScope("Authenticated").ExternallyOwned();
					
			builder.RegisterType<LeftPanelStarter>().As<IModuleStartable>().ExternallyOwned();
		}
	}
}
