/*
 * Event names for machine-related bus messages. Each value is the class name, a dot, and the
 * constant's own name.
 */
namespace BRITEVEX.Machines.EventBus
{
	public class MachinesEventBusConstants
	{
		public const string TryLaunchBonusGame = "MachinesEventBusConstants.TryLaunchBonusGame";

		public const string BonusGameFinished = "MachinesEventBusConstants.BonusGameFinished";

		public const string ResumeStateMachineFromIdle = "MachinesEventBusConstants.ResumeStateMachineFromIdle";

		public const string ShowSecondCurrencyTooltip = "MachinesEventBusConstants.ShowSecondCurrencyTooltip";

		public const string RunMegaWin = "MachinesEventBusConstants.RunMegaWin";
	}
}
