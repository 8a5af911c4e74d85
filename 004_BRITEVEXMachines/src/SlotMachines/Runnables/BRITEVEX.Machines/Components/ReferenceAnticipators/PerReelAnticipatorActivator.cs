/*
 * Collects per-reel anticipator borders and per-icon backgrounds from the anticipator scene
 * resource, then wires them into render objects under the reel scene's holders. The resource is
 * built in OnInitialize, before the base initialization runs, and then read back in
 * CreateAnticipatorActivator. Borders go to a per-reel activator that also takes a height offset
 * for each reel. Backgrounds go to the plain reference activator keyed by icon. Both are returned
 * as one composite activator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal class PerReelAnticipatorActivatorComponent : ReferenceAnticipatorsActivatorComponent
    {
        /// <summary>
        /// Border node name keyed by icon and reel, e.g. icon 7 on reel 2 gives "anticipator_7_2";
        /// backgrounds still use the base class's per-icon template.
        /// </summary>
        private const string AnticipatorTemplate = "anticipator_{0}_{1}";
        private ReferenceAnticipatorsRenderObject _anticipatorsRender;
        private ReferenceAnticipatorsRenderObject _anticipatorsBgRender;

        protected override void OnInitialize()
        {
            // Builds the anticipator scene resource first, so that the ResourceManager.Get call in
            // CreateAnticipatorActivator can read it back.
            ResourceManager.Build<SceneObject>(AnticipatorsPath);

            base.OnInitialize();
        }

        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            var anticipators = new List<Tuple<int, int, SceneObject>>();
            var anticipatorsBg = new Dictionary<int, SceneObject>();
            var nameConvention = new AnimationNameConvention();
            var anticipatorsConfig = ResourceManager.Get<SceneObject>(AnticipatorsPath);

            var anticipatorHolder = rootScene.BFSearch<SceneObject>("anticipators");
            var anticipatorsBgHolder = rootScene.BFSearch<SceneObject>("anticipators_bg");
            var anticipatorWindow = rootScene.BFSearch<SceneObject>("slot_start").Model.Position;

            _anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            _anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);

            // A missing border or background node is skipped, not treated as an error; a repeated
            // icon id in the config would make the background Dictionary.Add throw.
            foreach (var icon in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                SceneObject background = anticipatorsConfig.BFSearch<SceneObject>(string.Format(AnticipatorBgTemplate, icon));

                // One border lookup per reel, so an icon can have a border on some reels and none
                // on others.
                for (int reel = 0; reel < GameEnvironment.ReelConfig.ReelCount; reel++)
                {
                    SceneObject border = anticipatorsConfig.BFSearch<SceneObject>(string.Format(AnticipatorTemplate, icon, reel));
                    if (border != null)
                        anticipators.Add(new Tuple<int, int, SceneObject>(icon, reel, border));
                }

                if (background != null)
                    anticipatorsBg.Add(icon, background);
            }
            
            {
                var animationActivators = new List<IReelAnimationActivator>();

                // A holder missing from the reel scene leaves its activator unassigned and out of
                // the composite; with both missing the composite is empty.
                if (anticipatorHolder != null)
                {
                    anticipatorHolder.AddChild(_anticipatorsRender);
                    // The border activator also receives the per-reel height offsets, unlike the
                    // background activator below.
                    AnticipatorsActivator = new PerReelReferenceAnticipatorsActivator(anticipators, nameConvention,
                        _anticipatorsRender, anticipatorWindow, GetReelsHeightOffset());
                    animationActivators.Add(AnticipatorsActivator);
                }
                if (anticipatorsBgHolder != null)
                {
                    anticipatorsBgHolder.AddChild(_anticipatorsBgRender);
                    AnticipatorsBgActivator = new ReferenceAnticipatorsActivator(anticipatorsBg, nameConvention,
                        _anticipatorsBgRender, anticipatorWindow);
                    animationActivators.Add(AnticipatorsBgActivator);
                }

                return new CompositeReelAnimationActivator(animationActivators.ToList());
            }
        }

        /// <summary>
        /// Hook for subclasses to shift borders vertically per reel; this default gives five zero
        /// offsets.
        /// </summary>
        protected virtual List<float> GetReelsHeightOffset()
        {
            return new List<float>(new float[]{
                0f, 0f, 0f, 0f, 0f
            });
        }
    }
}
