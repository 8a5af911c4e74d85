/*
 * Chooses the scene that custom popups are attached to. On 4:3 screens it creates its own child of
 * the shared popups scene, with unit scale and the shared scene's draw order. On other screens it
 * uses the shared scene directly. PopupsScene stays null until OnStart runs, and OnStop disposes
 * only the scene created here.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class CustomPopupRootComponent : SlotComponentBase
	{
		#region Fields

		public SceneObject PopupsScene;

		private readonly ScreenController _screenController;

		#endregion

		#region Constructors

		public CustomPopupRootComponent(ScreenController screenController)
		{
			_screenController = screenController;
		}

		#endregion

		#region Methods

		protected override void OnStart()
		{
			if (
				_screenController.ScreenRatio == AspectRatio.Aspect4X3)
			{
				PopupsScene = new SceneObject(Scenes.PopupsScene.Game, Scenes.PopupsScene.ContentManager) { Model = { Scale = new Vector2D(1f, 1f) }, DrawOrder = Scenes.PopupsScene.DrawOrder };
				Scenes.PopupsScene.SceneParent.AddChild(PopupsScene);
			}
			else
			{
				// The shared scene is not created here, so OnStop leaves it in place.
				PopupsScene = Scenes.PopupsScene;
			}
			base.OnStart();
		}

		protected override void OnStop()
		{
			if (
				_screenController.ScreenRatio == AspectRatio.Aspect4X3)
			{
				PopupsScene.SceneParent?.RemoveChild(PopupsScene, ComponentRemoveMode.Dispose);
				PopupsScene.DisposeIfNotNull();
			}
			base.OnStop();
		}

		#endregion
	}
}
