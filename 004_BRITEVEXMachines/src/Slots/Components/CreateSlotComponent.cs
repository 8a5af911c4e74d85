/*
 * Slot component that registers a scene-object resource at load time, then on initialization
 * attaches that object to the root scene and fits the reel and popup scenes to the object's model
 * size.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public sealed partial class CreateSlotComponent : SlotComponentBase
    {
        private readonly MachineScreenController _screenController;

        public CreateSlotComponent(MachineScreenController screenController)
        {
            _screenController = screenController;
        }

        public override void Load(IResourceBuilder resourceBuilder)
        {
            resourceBuilder.Build<SceneObject>("scene.object");
        }

        protected override void OnInitialize()
        {
            // This reads back the resource requested in Load under the same key, so Load must have
            // run before OnInitialize.
            SceneObject sceneObject = ResourceManager.Get<SceneObject>("scene.object");
            GameEnvironment.RootScene.AddChild(sceneObject);

            _screenController.FixSlotSceneForAspects(Scenes.ReelScene, sceneObject.Model.Size, Params);
            // The popups scene gets null instead of this component's Params, which the reel scene
            // receives.
            _screenController.FixSlotSceneForAspects(Scenes.PopupsScene, sceneObject.Model.Size, null);
        }
    }
}
