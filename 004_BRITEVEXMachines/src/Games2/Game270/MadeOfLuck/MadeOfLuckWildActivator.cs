/*
 * Wild activator that hides the stopped reel entity when a wild animation starts and shows it
 * again when it stops. Cycle animations leave visibility alone.
 */
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckWildActivator : RenderTargetWildActivator
	{
		public MadeOfLuckWildActivator(SceneObject renderer, SceneObject[] reels)
			: base(renderer, reels)
		{
		}

		public override void Start(IReelActivatorParameters parameters)
		{
			base.Start(parameters);
			SetVisible(parameters, false);
		}

		public override void Stop(IReelActivatorParameters parameters)
		{
			base.Stop(parameters);
			SetVisible(parameters, true);
		}

		private void SetVisible(IReelActivatorParameters parameters, bool visible)
		{
			if (parameters.AnimationNumber == CycleId)
			{
				return;
			}
			int reelIndex = parameters.ReelNumber;
			// The animation number doubles as the position passed to GetStopedEntity; the base
			// call runs before visibility changes.
			int iconIndex = parameters.AnimationNumber;
			Entity iconItem = Engine.GetStopedEntity(reelIndex, iconIndex);
			Engine.SetVisible(iconItem, visible);
		}
	}
}
