/*
 * Drives the bonus icon on one reel during anticipation: Start posts "twink", Stop posts
 * "default", and the duration is that of the "twink" state.
 */
using Evtero.Scene;
using ReelsEngine;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckAnticipatorActivator : IReelAnimationActivator
	{
		public ReelEngine Engine { get; set; }

		public void Start(IReelActivatorParameters parameters)
		{
			GetScatterIcon(parameters.ReelNumber).PostStateMachineEvent("twink");
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			GetScatterIcon(parameters.ReelNumber).PostStateMachineEvent("default");
		}

		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			return GetScatterIcon(parameters.ReelNumber).FindStateDuration("twink");
		}

		private SceneObject GetScatterIcon(int reel)
		{
			// Passing animated false makes MadeOfLuckIconModel return the per-reel wrapper for
			// this icon. Engine must be set before any call.
			var iconNode = Engine.IconModel.Icon(reel, App1Constants.KATBonusIconID, false);
			return iconNode.Components.Drawable[0] as SceneObject;
		}
	}
}
