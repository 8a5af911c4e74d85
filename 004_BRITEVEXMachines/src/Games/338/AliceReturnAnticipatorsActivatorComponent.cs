/*
 * Builds the anticipator activator for this game from prefab objects loaded from AnticipatorsPath.
 * For each anticipation icon it looks up one object per reel named by AnticipatorTemplate and one
 * background object named by AnticipatorBgTemplate, keeping only those that are found. Foreground
 * objects go to a per-reel activator that offsets each reel by half its height gap to the tallest
 * reel, and background objects go to a plain reference activator. Each part is attached only if
 * its scene node exists, and both are combined into one composite activator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine.Layout;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    class AliceReturnAnticipatorsActivatorComponent : ReferenceAnticipatorsActivatorComponent
    {
        /// <summary>
        /// Formatted with the icon first and then the reel index, so icon 2 on reel 0 gives
        /// "anticipator_2_0".
        /// </summary>
        private const string AnticipatorTemplate = "anticipator_{0}_{1}";

        private ReferenceAnticipatorsRenderObject _anticipatorsRender;
        private ReferenceAnticipatorsRenderObject _anticipatorsBgRender;

        protected override void OnInitialize()
        {
            // Builds the prefab resource that CreateAnticipatorActivator later fetches with Get.
            ResourceManager.Build<SceneObject>(AnticipatorsPath);
            base.OnInitialize();
        }

        protected override ReelsEngine.IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            var anticipatorsSource = new List<Tuple<int, int, SceneObject>>();
            var bgAnticipatorsSource = new Dictionary<int, SceneObject>();
            var animationConvention = new AnimationNameConvention();
            var anticipatorsHolder = ResourceManager.Get<SceneObject>(AnticipatorsPath);
            var anticipatorsSceneObject = rootScene.BFSearch<SceneObject>("anticipators");
            var bgAnticipatorsSceneObject = rootScene.BFSearch<SceneObject>("anticipators_bg");
            var slotStartPosition = rootScene.BFSearch<SceneObject>("slot_start").Model.Position;
            _anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            _anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            foreach (var anticipatorIcon in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                var bgAnticipatorObject = anticipatorsHolder.BFSearch<SceneObject>(
                    String.Format(AnticipatorBgTemplate, anticipatorIcon));
                for (var i = 0; i < GameEnvironment.ReelConfig.ReelCount; i++)
                {
                    var anticipatorObject = anticipatorsHolder.BFSearch<SceneObject>(
                    String.Format(AnticipatorTemplate, anticipatorIcon, i));
                    if (anticipatorObject != null)
                    {
                        anticipatorsSource.Add(new Tuple<int, int, SceneObject>(anticipatorIcon, i, anticipatorObject));
                    }
                }

                if (bgAnticipatorObject != null)
                {
                    // Dictionary.Add throws if AnticipationIcons lists the same icon twice and a
                    // background object is found for it.
                    bgAnticipatorsSource.Add(anticipatorIcon, bgAnticipatorObject);
                }
            }

            var activators = new List<ReelsEngine.IReelAnimationActivator>();
            if (anticipatorsSceneObject != null)
            {
                anticipatorsSceneObject.AddChild(_anticipatorsRender);
                // Shorter reels are centered: with heights 5 and 3, the 3-high reel gets an offset
                // of (5-3)/2 = 1 and the tallest reel gets 0.
                var maxReelHeight = GameEnvironment.GameConfig.StaticConfig.ReelsHeight.Max();
                AnticipatorsActivator = new PerReelReferenceAnticipatorsActivator(anticipatorsSource,
                    animationConvention, _anticipatorsRender, slotStartPosition,
                    GameEnvironment.GameConfig.StaticConfig.ReelsHeight.Select(h => (maxReelHeight - h) / 2f).ToList());
                activators.Add(AnticipatorsActivator);
            }
            if (bgAnticipatorsSceneObject != null)
            {
                bgAnticipatorsSceneObject.AddChild(_anticipatorsBgRender);
                AnticipatorsBgActivator = new ReferenceAnticipatorsActivator(bgAnticipatorsSource,
                    animationConvention, _anticipatorsBgRender, slotStartPosition);
                activators.Add(AnticipatorsBgActivator);
            }


            // When neither scene node exists, the composite is returned with no activators.
            return new ReelsEngine.CompositeReelAnimationActivator(activators.ToList());
        }
    }
}
