/*
 * When the module starts, creates the registration reminders root controller on the orchestrator's
 * root view context and adds it to the orchestrator. Dispose removes it again.
 */
using System;
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Shared.RegistrationReminders
{
	public class RegistrationRemindersStarter : IModuleStartable, IDisposable
	{
		private readonly ModulesOrchestrator _orchestrator;
		private RegistrationRemindersRootController _registrationRemindersRoot;

		public RegistrationRemindersStarter(ModulesOrchestrator orchestrator)
		{
			_orchestrator = orchestrator;
		}

		public void Start()
		{
			// The factory is resolved from the orchestrator's component context. Start must run
			// before Dispose so that there is a controller to remove.
			var controllerFactory = _orchestrator.ComponentContext.Resolve<ControllerFactory>();
			_registrationRemindersRoot = controllerFactory.CreateEx<RegistrationRemindersRootController>()
				.WithContext(_orchestrator.RootViewContext)
				.Build();
			_orchestrator.AddController(_registrationRemindersRoot);
		}

		public void Dispose()
		{
			_orchestrator.RemoveController(_registrationRemindersRoot);
		}
	}
}
