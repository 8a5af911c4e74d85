/*
 * Creates the icon scene object with a combined draw-order comparer, MojoIconsComparer ahead of
 * DrawIconsTogetherComparer, in place of the base version that uses DrawIconsTogetherComparer
 * alone.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	internal class MojoIconRenderObjectComponent : IconRenderObjectComponent
	{
		private readonly Game _game;

		public MojoIconRenderObjectComponent(Game game)
			: base(game)
		{
			_game = game;
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
					new MojoIconsComparer(),
					new DrawIconsTogetherComparer()
				)
			};
		}
	}
}
