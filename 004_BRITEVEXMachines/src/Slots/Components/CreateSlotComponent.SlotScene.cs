/*
 * Makes the component a scene behaviour target by looking up the slot scene in the resource
 * manager under a fixed key on every access. Behaviours attach to that scene as a container node.
 * Support is reported by whether the scene resolves. Before aspect fitting, the reel scene's
 * transform is reset and the scene is handed to the screen controller.
 */
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Components
{
    public sealed partial class CreateSlotComponent : ISceneBehaviorTarget
    {
        private SceneObject SlotScene
        {
            get { return ResourceManager.Get<SceneObject>("scene.object"); }
        }

        public void AttachBehavior(ISceneBehavior behavior)
        {
            ContainerNode canvas = SlotScene;
            behavior.AttachTo(canvas);
        }

        public bool IsBehaviorSupported<TSceneBehavior>() where TSceneBehavior : ISceneBehavior
        {
            // The type argument is not consulted; any behaviour type gets the same answer.
            return SlotScene != null;
        }

        public void FixReelSceneForAspects(GameOrientation orientation)
        {
            var reelScene = Scenes.ReelScene;
            var slotScene = SlotScene;
            // If either scene is missing, the reel scene is left as it is.
            if (reelScene == null || slotScene == null)
            {
                return;
            }

            // Origin, position and scale are reset first, so the controller fits from an identity
            // transform.
            reelScene.Model.Origin = Vector2D.Zero;
            reelScene.Model.Position = Vector2D.Zero;
            reelScene.Model.Scale = new Vector2D(1f, 1f);
            // Params are passed only in landscape; other orientations pass null.
            _screenController.FixSlotSceneForAspects(reelScene, slotScene.Model.Size, orientation == GameOrientation.Landscape ? Params : null);
        }
    }
}
