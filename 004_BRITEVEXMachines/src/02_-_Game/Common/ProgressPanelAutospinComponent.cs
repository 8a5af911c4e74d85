/*
 * Hooks the autospin behaviour to the progress panel. Between start and stop, each ProgressReached
 * event hands its spin response, passed as both arguments, to the base ScatterOnParamedEntered.
 * The handler is added after base start and removed before base stop.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal class ProgressPanelAutospinComponent : AutospinComponent
	{
		private readonly ProgressPanelComponent _panel;

		public ProgressPanelAutospinComponent(MachinesEventAggregator machinesEventAggregator, RenvatraAnalytics analytics,
			ProgressPanelComponent panel) : base(machinesEventAggregator, analytics)
		{
			_panel = panel;
		}

		protected override void OnStart()
		{
			base.OnStart();

			_panel.ProgressReached += OnProgressReached;
		}

		protected override void OnStop()
		{
			_panel.ProgressReached -= OnProgressReached;

			base.OnStop();
		}

		private Task OnProgressReached(SpinResponseEx response)
		{
			ScatterOnParamedEntered(response, response);

			return TaskUtils.CompletedTask;
		}
	}
}
