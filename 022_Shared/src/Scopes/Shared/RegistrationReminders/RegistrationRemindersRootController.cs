/*
 * An anchor controller that binds itself to the RegistrationRemindersRoot tag on initialize and
 * unbinds on dispose. ShowRegistrationReminderCommand finds it by that tag, parents reminder
 * popups under it and links their cancellation to its StopToken.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Shared.RegistrationReminders
{
	public class RegistrationRemindersRootController : ControllerBase
	{
		private readonly ModulesOrchestrator _orchestrator;

		public RegistrationRemindersRootController(ModulesOrchestrator orchestrator)
		{
			_orchestrator = orchestrator;
		}

		protected override void OnInitialize()
		{
			_orchestrator.BindControllerToTag(this, "RegistrationRemindersRoot");
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_orchestrator.UnbindFromTag("RegistrationRemindersRoot");
		}
	}
}
