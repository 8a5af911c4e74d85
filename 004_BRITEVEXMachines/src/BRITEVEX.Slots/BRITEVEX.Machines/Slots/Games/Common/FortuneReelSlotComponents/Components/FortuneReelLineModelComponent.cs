/*
 * Creates the game's line model during initialization and stores it in the game environment. The
 * model receives the middle-reel mode provider so its bound lookups follow the current mode.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.Components;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.Components
{
	public class FortuneReelLineModelComponent : LineModelComponent
	{
		protected readonly FortuneReelModeViewReelProviderComponent _fortuneReelModeViewReelProviderComponent;

		public FortuneReelLineModelComponent(FortuneReelModeViewReelProviderComponent fortuneReelModeViewReelProviderComponent)
		{
			_fortuneReelModeViewReelProviderComponent = fortuneReelModeViewReelProviderComponent;
		}

		/// <summary>
		/// Left empty, so nothing of the base start step runs for this component.
		/// </summary>
		protected override void OnStart()
		{
			// Do nothing :)
		}

		protected override void OnInitialize()
		{
			var rootScene = GameEnvironment.RootScene;
			var lineWidth = GetLineWidth(rootScene);
			// Line configuration 0 supplies the line, symbol-bound and reel-bound polylines
			// together.
			var config = CreateLineConfig(0, rootScene);
			GameEnvironment.LineModel = new FortuneReelLineModel(config.PolylineSheet, config.SymbolsBounds, config.ReelsBounds, lineWidth, _fortuneReelModeViewReelProviderComponent);
		}
	}
}
