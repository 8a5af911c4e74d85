/*
 * Builds this game's reel anticipation effects from a shared anticipators scene. For each
 * anticipation icon in the game config it collects up to two foreground scenes and one background
 * scene by name, wraps them in reference activators bound to new render objects under the
 * "anticipators" and "anticipators_bg" targets, and returns them as one composite. The viewport
 * position of "slot_start" and the per-reel height offsets place the effects. The activators are
 * also stored in AnticipatorsActivator and AnticipatorsBgActivator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    [UsedImplicitly]
    internal class MojoAnticipatorActivatorComponent : PerReelAnticipatorActivatorComponent
    {
        private const string AnticipatorTemplate = "anticipator_{0}_{1}";
        private const int AnticipatorPerIconCount = 2;

        private ReferenceAnticipatorsRenderObject _anticipatorsRender;
        private ReferenceAnticipatorsRenderObject _anticipatorsBgRender;

        protected override void OnInitialize()
        {
            // The resource is built here, ahead of base initialization, because
            // CreateAnticipatorActivator fetches it with ResourceManager.Get rather than building
            // it.
            ResourceManager.Build<SceneObject>(AnticipatorsPath);
            
            base.OnInitialize();
        }

        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            // Each entry is (icon, variant index, scene), so one icon can hold several foreground
            // scenes, while the background map holds one scene per icon.
            var scenes = new List<Tuple<int,int,SceneObject>>();
            var bgScenes = new Dictionary<int, SceneObject>();

            var naming = new AnimationNameConvention();

            // find anticipators scene
            var anticipators = ResourceManager.Get<Evtero.Scene.SceneObject>(AnticipatorsPath);

            // find target scenes
            var mainScene = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators");
            var mainSceneBG = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators_bg");

            // find out down position of vieport
            var viewportPosition = rootScene.BFSearch<Evtero.Scene.SceneObject>("slot_start").Model.Position;

            // Both render objects are created even if their target scene is missing; only targets
            // that were found receive them as children.
            _anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game, null);
            _anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game, null);

            foreach (var anticipationIcon in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                var bgAnticipator = anticipators.BFSearch<SceneObject>(string.Format(AnticipatorBgTemplate, anticipationIcon));
                
                // For icon 7 the names tried are "anticipator_7_0" and "anticipator_7_1"; a name
                // not found gives null and is skipped.
                for (var i = 0; i < AnticipatorPerIconCount; i++)
                {
                    var j = i;
                    var anticipator = anticipators.BFSearch<SceneObject>(string.Format(AnticipatorTemplate, anticipationIcon, j));

                    if (anticipator != null)
                    {
                        scenes.Add(new Tuple<int, int, SceneObject>(anticipationIcon, j, anticipator));
                    }
                }

                if (bgAnticipator != null)
                {
                    // Dictionary.Add throws if the config lists the same icon twice and that icon
                    // has a background scene.
                    bgScenes.Add(anticipationIcon, bgAnticipator);
                }
            }

            var result = new List<IReelAnimationActivator>();
            if (mainScene != null)
            {
                mainScene.AddChild(_anticipatorsRender);

                // The Mojo activator also takes the height offsets and the per-icon variant count,
                // which the background activator does not.
                AnticipatorsActivator = new MojoReferenceAnticipatorsActivator(scenes, naming, _anticipatorsRender, viewportPosition, GetReelsHeightOffset(), AnticipatorPerIconCount);
                result.Add(AnticipatorsActivator);
            }

            if (mainSceneBG != null)
            {
                mainSceneBG.AddChild(_anticipatorsBgRender);

                AnticipatorsBgActivator = new ReferenceAnticipatorsActivator(bgScenes, naming, _anticipatorsBgRender, viewportPosition);
                result.Add(AnticipatorsBgActivator);
            }

            // If neither target scene is present, the composite holds no activators.
            return new CompositeReelAnimationActivator(result.ToList());
        }

        /// <summary>
        /// Returns one zero offset for each of five reels, so no reel is shifted vertically.
        /// </summary>
        protected override List<float> GetReelsHeightOffset()
        {
            // no 5 reel anticipators
            List<float> reelsHeightOffsetss;
            var values = new[] { 0, 0, 0, 0, 0f };
            reelsHeightOffsetss = new List<float>(values);

            return reelsHeightOffsetss;
        }
    }
}
