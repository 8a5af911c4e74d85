/*
 * Reels engine that keeps the base systems but replaces the animation system with
 * GiantWolfAnimationSystem, built over the entity engine and icon model.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfReelsEngine : ReelEngine
    {
        public GiantWolfReelsEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
		{

        }

        protected override void CreateSystems()
        {
            base.CreateSystems();

            // Assigned after base.CreateSystems, so it overwrites whatever animation system the
            // base set.
            this.animationSystem = new GiantWolfAnimationSystem(EntitiesEngine, IconModel);
        }
    }
}
