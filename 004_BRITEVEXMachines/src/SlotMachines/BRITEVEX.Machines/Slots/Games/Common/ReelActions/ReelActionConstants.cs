/*
 * Readable names for the steps of reel start and stop animations, kept as string constants so the
 * same names are used wherever a step is referred to.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	public class ReelActionConstants
	{
		public const string DoStopHighlight = "Do Stop Highlight";

		/// <summary>
		/// Steps that belong to starting a reel.
		/// </summary>
		public const string DelayBeforeStartReel = "Delay Before Start Reel";
		public const string DoStartReel = "Do Start Reel";
		public const string WaitReelAccelerated = "Wait Reel Accelerated";
		public const string DelayAfterAcceleratedReel = "Delay After Accelerated Reel";

		/// <summary>
		/// Steps that belong to stopping a reel, including highlight and icon blink.
		/// </summary>
		public const string OnPreviousReelStopped = "On Previous Reel Stopped";
		public const string DelayStopReel = "Delay Stop Reel";
		public const string DoStopReel = "Do Stop Reel";
		public const string WaitForReelDirectionChanged = "Wait For Reel Direction Changed";
		public const string StopReelSounds = "Stop Reel Sounds";
		public const string WaitForReelStopped = "Wait For Reel Stopped";
		public const string DoHighlight = "Do Highlight";
		public const string DoBlinkIcons = "Do Blink Icons";
		public const string DelayAfterStoppedReel = "Delay After Stopped Reel";
	}
}
