/*
 * Creates the reel icon render object, places it at the position of the "slot_start" scene node,
 * attaches it under the "icons_holder" node and publishes it as GameEnvironment.IconRenderObject.
 * Both nodes must exist in the root scene.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
	public class IconRenderObjectComponent : SlotComponentBase
	{
		private readonly Game _game;

		protected Game Game
		{
			get { return _game; }
		}

		public IconRenderObjectComponent(Game game)
		{
			_game = game;
		}

		protected override void OnInitialize()
		{
			var scene = GameEnvironment.RootScene.BFSearch<SceneObject>("slot_start");
			var holder = GameEnvironment.RootScene.BFSearch<SceneObject>("icons_holder");
			var obj = CreateIconSceneObject();
			// An object that is not a SceneObject is cast through the V3 AbstractNode type, and an
			// object that is neither makes the cast throw.
			var host = obj as SceneObject ?? (SceneObject)(global::Evtero.Scene.V3.AbstractNode)obj;
			host.Model.Position = scene.Model.Position;
			holder.AddChild(host);

			GameEnvironment.IconRenderObject = obj;
		}

		protected virtual IReelsIconsObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new DrawIconsTogetherComparer()
			};
		}
	}
}
