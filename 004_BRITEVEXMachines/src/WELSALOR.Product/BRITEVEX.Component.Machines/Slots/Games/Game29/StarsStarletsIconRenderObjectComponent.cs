/*
 * Builds this game's icon scene object with a draw-order comparer that combines
 * StarsStarletsIconsComparer and DrawIconsTogetherComparer in a CompositeComparer. It stores the
 * same game instance it passes to the base constructor so it can construct the scene object.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	internal class StarsStarletsIconRenderObjectComponent : IconRenderObjectComponent
	{
		private readonly Game _game;

		public StarsStarletsIconRenderObjectComponent(Game game) : base(game)
		{
			_game = game;
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
					new StarsStarletsIconsComparer(),
					new DrawIconsTogetherComparer()
				)
			};
		}
	}
}
