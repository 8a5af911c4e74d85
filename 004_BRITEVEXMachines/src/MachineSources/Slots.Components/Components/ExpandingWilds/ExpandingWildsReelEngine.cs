/*
 * Reel engine variant that keeps the base setup but swaps in the expanding-wild animation and
 * render systems after the base creates its systems.
 */
using Evtero;
using EvteroExt.Engines;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using BRITEVEX.GamePlatform.Core.CrossPlatform.Helpers;
using BRITEVEX.GamePlatform.ScreenBase.Media.Logic;
using Evtero.Entities;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsReelEngine : global::ReelsEngine.ReelEngine
    {
        public ExpandingWildsReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, 
            IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator) 
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
        {
        }


        protected override void CreateSystems()
        {
            // Calling base first lets the two assignments below replace what the base set, while
            // the remaining base systems stay as they are.
            base.CreateSystems();

            animationSystem = new ExpandingWildsAnimationSystem(EntityCache, EntitiesEngine, IconModel, InternalConfig.ReelCount);
            // This render system throws unless IconModel is an ExpandingWildsIconModel.
            renderSystem = new ExpandingWildsUpdateRenderSystem(EntitiesEngine, InternalConfig, IconModel, IconRenderObject, AnimationIconRenderObject);
        }
    }
}
