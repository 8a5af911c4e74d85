/*
 * Sets up the layer that draws animated icons. OnInitialize finds the "slot_start" and
 * "anim_icons_holder" scene objects by breadth-first search and creates the icons object through
 * the overridden factory. It places that object at the slot start position, attaches it under the
 * holder and publishes it as GameEnvironment.AnimIconRenderObject. The factory gives the object a
 * composite draw-order comparer built from the River top-most and priority icon lists plus
 * DrawIconsTogetherComparer.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverAnimIconRenderObjectComponent : AnimIconRenderObjectComponent
    {
        private readonly Game _game;

        public RiverAnimIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override void OnInitialize()
        {
            var slotScene = GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make("slot_start"));
            var animIconsHolder = GameEnvironment.RootScene.BFSearch<SceneObject>(FastString.Make("anim_icons_holder"));
            var iconsSceneObject = CreateIconSceneObject();
            // Copying the slot start position makes the animated icons share the origin of the
            // slot scene object.
            iconsSceneObject.Model.Position = slotScene.Model.Position;
            animIconsHolder.AddChild(iconsSceneObject);
            GameEnvironment.AnimIconRenderObject = iconsSceneObject;
        }

        protected override ReelsEngine.ReelsSceneObjects.IconsSceneObject CreateIconSceneObject()
        {
            // The River top-most comparer is listed ahead of DrawIconsTogetherComparer inside the
            // composite.
            var topmostVisibilityIcons = new BaseIconsComparer(RiverCommon.TopMostVisibilityIcons, RiverCommon.PriorityVisibilityIcons);
            return new ReelsEngine.ReelsSceneObjects.IconsSceneObject(_game)
                {
                    IconDrawOrderComparer = new CompositeComparer<ReelsEngine.IconsInfo>(topmostVisibilityIcons, new DrawIconsTogetherComparer())
                };
        }
    }
}
