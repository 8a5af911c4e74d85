/*
 * Plays the anticipation stop sound each time the reel engine reports a reel direction change, by
 * starting the action registered for that reel on the root scene. The handler is attached in
 * OnStart and detached in OnStop, so it runs only while the component is started.
 */
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.GameNarratives;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Anticipation.OnlySound
{
	internal class SoundAnticipationComponent : FeatureSlotComponentBase
	{
		public SoundAnticipationComponent(ReelEngineComponent reelEngineComponent, BRITEVEX.Machines.SlotEngine.ArtEngine.Core.ArtEngineComponent artMainEngine = null) : base(reelEngineComponent, artMainEngine)
		{
		}
		protected override void OnStart()
		{
			base.OnStart();
			GameEnvironment.ReelEngine.ReelDirectionChange += ReelEngineReelDirectionChange;
		}

		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelDirectionChange -= ReelEngineReelDirectionChange;
			base.OnStop();
		}

		protected void ReelEngineReelDirectionChange(int reel)
		{
			// Game field index is fixed at 0, so only the first field's keys are requested.
			var animation = FeaturesEventDto.GetAnimationById("AnticipationFeature", $"Anticipation Stop Sound Set Id {0} {reel}");
			GameEnvironment.RootScene.StartAction(animation);
		}
	}
}
