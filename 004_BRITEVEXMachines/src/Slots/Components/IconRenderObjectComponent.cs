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
			obj.Model.Position = scene.Model.Position;
			holder.AddChild(obj);

			GameEnvironment.IconRenderObject = obj;
		}

		protected virtual IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new DrawIconsTogetherComparer()
			};
		}
	}
}
