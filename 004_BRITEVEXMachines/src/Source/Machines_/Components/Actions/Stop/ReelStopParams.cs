/*
 * Bundles the settings for stopping one reel: delay, whether later reels accelerate, whether to
 * show the anticipator, and the action that turns the anticipator off.
 */
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		/// <summary>
		/// adding this class to prevent constructor method from taking too many params
		/// </summary>
		internal class ReelStopParams
		{
				public int Delay { get; private set; }

				public bool AddAccelerationFromNextReel { get; private set; }

				public bool ShowAnticipator { get; private set; }

				public AbstractIntervalAction DisableAnticipatorAction { get; private set; }

				/// <summary>
				/// This short form leaves AddAccelerationFromNextReel and ShowAnticipator at their
				/// default of false.
				/// </summary>
				public ReelStopParams(int delay, AbstractIntervalAction disableAction)
				{
						Delay = delay;
						DisableAnticipatorAction = disableAction;
				}

				/// <summary>
				/// Chains to the short form, so Delay and DisableAnticipatorAction are set the same
				/// way, and then sets the two flags.
				/// </summary>
				public ReelStopParams(int delay, bool accelerate, bool showAnticipator, AbstractIntervalAction disableAction)
						: this(delay, disableAction)
				{
						AddAccelerationFromNextReel = accelerate;
						ShowAnticipator = showAnticipator;
				}

		}
}
