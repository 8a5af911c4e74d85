/*
 * Sets up the animated-icon layer during initialization. Breadth-first searches by name find the
 * "slot_start" and "anim_icons_holder" scene objects. A new icon scene object is placed at
 * slot_start's position, added under the holder, and published as the environment's
 * AnimIconRenderObject for other components to draw animated icons into.
 */
using Game335;
using Evtero;
using Scene = Evtero.Scene;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
	public class FastCashAnimIconRenderObjectComponent : AnimIconRenderObjectComponent
	{
		private readonly Game _game;

		public FastCashAnimIconRenderObjectComponent(Game game) : base(game)
		{
			_game = game;
		}


		protected override void OnInitialize()
		{
			Scene.SceneObject slot_start = GameEnvironment.RootScene.BFSearch<Scene.SceneObject>("slot_start");
			Scene.SceneObject holder =
				GameEnvironment.RootScene.BFSearch<Scene.SceneObject>("anim_icons_holder");

			IconsSceneObject renderObject = CreateIconSceneObject();
			renderObject.Model.Position = slot_start.Model.Position;

			holder.AddChild(renderObject);

			GameEnvironment.AnimIconRenderObject = renderObject;
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			// Uses the same draw-order comparer as the regular fast-cash icon layer, so animated
			// icons stack like the static ones: scatters on top, and priority icons over the rest.
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new FastCashIconsComparer(), new DrawIconsTogetherComparer())
			};
		}
	}
}
