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
			// A node-based icons object (the newer components') stands in the holder as its host scene object.
			var host = obj as SceneObject ?? (SceneObject)(global::Evtero.Scene.V3.AbstractNode)obj;
			host.Model.Position = scene.Model.Position;
			holder.AddChild(host);

			GameEnvironment.IconRenderObject = obj;
		}

		// Declared as the reels' icons object so that a machine may make the scene-object one (IconsSceneObject) or the
		// node-based one (BRITEVEX.Machines.UI.IconsSceneObject): each override names its own.
		protected virtual IReelsIconsObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new DrawIconsTogetherComparer()
			};
		}
	}
}
