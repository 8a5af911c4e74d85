/*
 * Plays the anticipation animation on one reel's bonus icon. Start posts the "twink" state event,
 * Stop posts "default", and AnimationDuration reports how long "twink" lasts. Engine must be set
 * before any call, because every lookup goes through its icon model.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game39
{
	class AroundTheWorldAnticipatorActivator : IReelAnimationActivator
	{
		public ReelEngine Engine { get; set; }

		public void Start( IReelActivatorParameters parameters )
		{
			var icon = GetScatterIcon(parameters.ReelNumber);
			icon.PostStateMachineEvent("twink");
		}

		public void Stop( IReelActivatorParameters parameters )
		{
			var icon = GetScatterIcon(parameters.ReelNumber);
			icon.PostStateMachineEvent("default");
		}

		public float AnimationDuration( IReelActivatorParameters parameters )
		{
			var icon = GetScatterIcon(parameters.ReelNumber);
			return icon.FindStateDuration( "twink" );
		}

		private SceneObject GetScatterIcon(int reel)
		{
			// The second argument, 0, equals AroundTheWorldConsts.BonusIconIndex.
			var icon = Engine.IconModel.Icon(reel, 0, false);
			// The first drawable must be a SceneObject, since the as-cast gives null otherwise.
			return icon.Components.Drawable[0] as SceneObject;
		}
	}
}
