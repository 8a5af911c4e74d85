/*
 * Builds the Game338 respins animation builder and wires it to the engine, scene, sounds and the
 * other AliceReturn components it needs. It creates a respins activator that drives the
 * anticipator objects, and a glow activator placed against the "slot_start" position with a
 * vertical offset for each reel. It also gathers the cat wild sounds and passes them to
 * AliceReturnRespinsAnimationBuilder together with the event aggregator, the sticky wild activator
 * and the Cheshire cat object. The base component calls CreateBuilder during initialization, so
 * GameEnvironment and the injected components must already be usable at that point.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.RespinsSlot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    class AliceReturnRespinsAnimationBuilderComponent : RespinsAnimationBuilderComponent
    {
        private readonly AliceReturnAnticipatorsActivatorComponent _anticipatorsActivatorComponent;
        private readonly MachinesEventAggregator _aggregator;
        private readonly AliceReturnCheshireCatComponent _catComponent;
        private readonly AliceReturnIconEnumeratorComponent _enumeratorComponent;

        /// <summary>
        /// Sets how many "cat_wild_N" sound objects are looked up, so it must match the sound ids
        /// that exist in the sound scene.
        /// </summary>
        private const int MaxStickyRespinsCount = 2;

        public AliceReturnRespinsAnimationBuilderComponent(
            AliceReturnAnticipatorsActivatorComponent anticipatorsActivatorComponent, 
            MachinesEventAggregator aggregator, 
            AliceReturnCheshireCatComponent catComponent, 
            AliceReturnIconEnumeratorComponent enumeratorComponent)
        {
            _anticipatorsActivatorComponent = anticipatorsActivatorComponent;
            _aggregator = aggregator;
            _catComponent = catComponent;
            _enumeratorComponent = enumeratorComponent;
        }

        protected override IRespinsAnimationBuilder CreateBuilder()
        {
            // The base game action plan builder is reused for the parts of respins that look like
            // a normal spin, such as the start plan and free spins line animation.
            var actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            var respinActivator = new AliceReturnRespinsActivator(GameEnvironment.RootScene, _anticipatorsActivatorComponent.AnticipatorsBgActivator, _anticipatorsActivatorComponent.AnticipatorsActivator)
            {
                Engine = GameEnvironment.ReelEngine
            };

            // Max throws on an empty ReelsHeight list, so the static config must list at least one
            // reel height.
            var maxReelHeight = GameEnvironment.GameConfig.StaticConfig.ReelsHeight.Max();

            // Each offset is half the gap between a reel and the tallest reel, which centers
            // shorter reels. For heights [3, 4, 5] the max is 5 and the offsets are [1, 0.5, 0].
            var glowActivator = new AliceReturnRespinGlowActivator(
                ResourceManager.Get<SceneObject>("anticipators/scene.object"),
                GameEnvironment.RootScene.BFSearch<SceneObject>("glow"),
                GameEnvironment.RootScene.BFSearch<SceneObject>("slot_start").Model.Position,
                GameEnvironment.GameConfig.StaticConfig.ReelsHeight.Select(h => (float) (maxReelHeight - h) / 2).ToList())
            {
                Engine = GameEnvironment.ReelEngine
            };

            // Holds the sounds for ids cat_wild_0 and cat_wild_1. The builder plays them in turn,
            // one per respin win.
            var catWildSounds = new List<BaseSoundSceneObject>();
            for (var i = 0; i < MaxStickyRespinsCount; i++)
                catWildSounds.Add((BaseSoundSceneObject) GameEnvironment.Sounds.FindById<SceneObject>(string.Format("cat_wild_{0}", i)).Components.All[0]);

            return new AliceReturnRespinsAnimationBuilder(
                GameEnvironment.ReelEngine, GameEnvironment.RootScene, actionPlanBuilder,
                _aggregator, _enumeratorComponent.Activator, respinActivator, glowActivator, _catComponent.CheshireCat, 
                catWildSounds, GameEnvironment.RegularSpinSoundModel);
        }
    }
}
