/*
 * Supplies the scene that popups are added to, and its choice depends on the screen aspect ratio.
 * On 4:3 screens OnStart creates a separate SceneObject. It uses the shared popups scene's game
 * and content manager, copies the reel scene's scale and the shared draw order, and adds the new
 * object under the shared scene's parent. On other ratios it reuses the shared popups scene.
 * OnStop tears down only the object it created itself.
 */
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverBoatPopupRootComponent : SlotComponentBase
    {
        /// <summary>
        /// Holds null until OnStart runs. After that it holds either a private 4:3 scene or the
        /// shared Scenes.PopupsScene.
        /// </summary>
        public SceneObject PopupsScene;
        private readonly ScreenController _screenController;

        public RiverBoatPopupRootComponent(ScreenController screenController)
        {
            _screenController = screenController;
        }

        protected override void OnStart()
        {
            if (_screenController.ScreenRatio == AspectRatio.Aspect4X3)
            {
                PopupsScene = new SceneObject(Scenes.PopupsScene.Game, Scenes.PopupsScene.ContentManager);
                PopupsScene.Model.Scale = new Evtero.Vector2D(Scenes.ReelScene.Model.Scale.X, Scenes.ReelScene.Model.Scale.Y);
                PopupsScene.DrawOrder = Scenes.PopupsScene.DrawOrder;
                Scenes.PopupsScene.SceneParent.AddChild(PopupsScene);
            }
            else
            {
                PopupsScene = Scenes.PopupsScene;
            }
            base.OnStart();
        }

        protected override void OnStop()
        {
            // Repeats the ratio check from OnStart so that only the privately created scene is
            // detached and disposed. If ScreenRatio differs between start and stop, the choice
            // made here will not match the one made in OnStart.
            if (_screenController.ScreenRatio == AspectRatio.Aspect4X3)
            {
                // Detaches the scene only while it still has a parent, then disposes it.
                if (PopupsScene.SceneParent != null)
                {
                    PopupsScene.SceneParent.RemoveChild(PopupsScene);
                }
                PopupsScene.DisposeIfNotNull();
            }
            base.OnStop();
        }
    }
}
