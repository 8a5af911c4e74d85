/*
 * Builds this game's icon scene object with WildPixiesIconComparer as its draw-order comparer,
 * keeping the game instance it also passes to the base constructor.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
	internal class WildPixiesIconRenderObjectComponent : IconRenderObjectComponent
	{
		private readonly Game _game;

		public WildPixiesIconRenderObjectComponent(Game game) : base(game)
		{
			_game = game;
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game)
			{
				IconDrawOrderComparer = new WildPixiesIconComparer()
			};
		}
	}
}
