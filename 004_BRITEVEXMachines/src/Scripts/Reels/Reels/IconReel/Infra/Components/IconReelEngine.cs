/*
 * Reel engine that keeps the base systems but replaces the render system with
 * IconReelUpdateRenderSystem, which places icons by both reel and line.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Systems;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.IconReel
{
    public class IconReelEngine : ReelEngine
    {
        public IconReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
        {
        }

        protected override void CreateSystems()
        {
            // The base call runs first, so the assignment below replaces whatever render system it
            // set.
            base.CreateSystems();

            renderSystem = new IconReelUpdateRenderSystem(EntitiesEngine, InternalConfig, IconModel,
                IconRenderObject, AnimationIconRenderObject);
        }
    }
}
