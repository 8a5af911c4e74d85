/*
 * A base for feature components. It keeps the latest feature data taken from each handled event.
 * When both a reel-event engine and the art engine are present, it starts the art engine's
 * ReelEngine.ReelStopped animation on the root scene each time a reel stops.
 */
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Common;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.VisibilityController;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components
{
	public class FeatureSlotComponentBase : SlotComponentBase
	{
		protected FeaturesEventDto FeaturesEventDto;
		protected IReelEngineEvent _reelEngineComponent;
		protected readonly ArtEngineComponent ArtMainEngine;
		
		public FeatureSlotComponentBase(ReelEngineComponent reelEngineComponent, ArtEngineComponent artMainEngine)
		{
			// A reel engine component that does not implement IReelEngineEvent gives null here,
			// which turns off the reel-stop animation.
			_reelEngineComponent = reelEngineComponent as IReelEngineEvent;
			ArtMainEngine = artMainEngine;
		}

		protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
		{
			// The previous FeaturesEventDto is passed to the command, and the result replaces it
			// before the base handler runs.
			FeaturesEventDto = new GetFeatureDtoFromEventCommand(e, FeaturesEventDto).GetCommandResult();
			return base.HandleEvent(e);
		}

		protected override void OnStart()
		{
			base.OnStart();
			if (_reelEngineComponent != null && ArtMainEngine != null)
				_reelEngineComponent.ReelStopped += RunAnimation;
		}

		protected override void OnStop()
		{
			// Uses the same null checks as OnStart, so it removes the handler only where OnStart
			// added it.
			if (_reelEngineComponent != null && ArtMainEngine != null)
				_reelEngineComponent.ReelStopped -= RunAnimation;
		
		}

		private void RunAnimation(EngineInfo engineInfo, int arg2)
		{
			var anim = ArtMainEngine.BuildAnimation("ReelEngine.ReelStopped");
			GameEnvironment.RootScene.StartActionAsync(anim);
		}


	}
}
