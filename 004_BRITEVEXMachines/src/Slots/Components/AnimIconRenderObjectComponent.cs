/*
 * On initialization, creates the animated-icon scene object and places it under the
 * "anim_icons_holder" node at the position of the "slot_start" node. It then publishes the object
 * as GameEnvironment.AnimIconRenderObject for other components to use.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components
{
    public class AnimIconRenderObjectComponent : SlotComponentBase
    {
        private readonly Game _game;

        protected Game Game
        {
            get { return _game; }
        }

        public AnimIconRenderObjectComponent(Game game)
        {
            _game = game;
        }

        protected override void OnInitialize()
        {
            var staticHolder = GameEnvironment.RootScene.BFSearch<Evtero.Scene.SceneObject>("slot_start");
            var animHolder = GameEnvironment.RootScene.BFSearch<Evtero.Scene.SceneObject>("anim_icons_holder");
            var obj = CreateIconSceneObject();
            // Only the position is copied from the static holder. The new object is parented under
            // the animation holder, not under slot_start.
            obj.Model.Position = staticHolder.Model.Position;
            animHolder.AddChild(obj);
            GameEnvironment.AnimIconRenderObject = obj;
        }

        /// <summary>
        /// Subclasses override this to supply a different icon scene object. The placement logic
        /// stays the same.
        /// </summary>
        protected virtual IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game);
        }
    }
}
