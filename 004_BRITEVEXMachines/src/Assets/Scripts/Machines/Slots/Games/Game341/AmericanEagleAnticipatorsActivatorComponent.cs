/*
 * Builds the reel anticipation effects. For each icon id in the anticipation config, it looks up a
 * foreground and a background anticipator scene in the anticipator resource scene, keyed by icon
 * index. Each set is wrapped in an activator that draws into its own render object under the root
 * scene's "anticipators" or "anticipators_bg" node. Wild ids 2 and 9 are expanded into the
 * per-reel replacement icons from AmericanEagleConstants, which are the same icons
 * AmericanEagleHelpers.ReplaceIcons writes into the reels. The result is one composite activator
 * holding zero, one or two activators.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleAnticipatorsActivatorComponent : ReferenceAnticipatorsActivatorComponent
    {
        private ReferenceAnticipatorsRenderObject _anticipatorsRender;
        private ReferenceAnticipatorsRenderObject _anticipatorsBgRender;

        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            var anticipators = new Dictionary<int, SceneObject>();
            var anticipatorBgs = new Dictionary<int, SceneObject>();
            var animationNameConvention = new AnimationNameConvention();
            var anticipatorsScene = ResourceManager.Get<SceneObject>(AnticipatorsPath);
            var activeAnticipatorsScene = rootScene.BFSearch<SceneObject>("anticipators");
            var activeAnticipatorsBgScene = rootScene.BFSearch<SceneObject>("anticipators_bg");
            var slotCenter = rootScene.BFSearch<SceneObject>("slot_start").Model.Position;
            _anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            _anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);

            // Registers the foreground and background scene for one icon index; either is skipped
            // when the resource scene has no node of that name. Dictionary.Add throws on a
            // repeated index, so the config must not yield the same index twice, for example by
            // listing both 2 and 11.
            var loadAnticipator = new System.Action<int>(iconIndex =>
            {
                var anticipator =
                    anticipatorsScene.BFSearch<SceneObject>(string.Format(AnticipatorTemplate, iconIndex));
                if (anticipator != null)
                {
                    anticipators.Add(iconIndex, anticipator);
                }

                var anticipatorBg =
                    anticipatorsScene.BFSearch<SceneObject>(string.Format(AnticipatorBgTemplate, iconIndex));
                if (anticipatorBg != null)
                {
                    anticipatorBgs.Add(iconIndex, anticipatorBg);
                }
            });
            
            foreach (var anticipatorIconId in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                switch (anticipatorIconId)
                {
                    // Regular wild: loads column 0 of every ReplacingIconReels row, so indexes 11,
                    // 12 and 13, one per reel.
                    case 2:
                        for (var i = 0; i < AmericanEagleConstants.ReplacingIconReels.Count; i++)
                        {
                            var iconIndex = AmericanEagleConstants.ReplacingIconReels[i][0];
                            loadAnticipator(iconIndex);
                        }
                        break;
                    
                    // Gold wild: loads column 1 of every row, so indexes 14, 15 and 16.
                    case 9:
                        for (var i = 0; i < AmericanEagleConstants.ReplacingIconReels.Count; i++)
                        {
                            var iconIndex = AmericanEagleConstants.ReplacingIconReels[i][1];
                            loadAnticipator(iconIndex);
                        }
                        break;
                    
                    default:
                        loadAnticipator(anticipatorIconId);
                        break;
                }
            }

            var activators = new List<IReelAnimationActivator>();
            // Each activator is created only when its target node exists, and its render object is
            // attached there so the activator draws under that node. Both activators share the
            // naming convention and the slot_start position.
            if (activeAnticipatorsScene != null)
            {
                activeAnticipatorsScene.AddChild(_anticipatorsRender);
                AnticipatorsActivator =
                    new ReferenceAnticipatorsActivator(anticipators, animationNameConvention, _anticipatorsRender,
                        slotCenter);
                activators.Add(AnticipatorsActivator);
            }

            if (activeAnticipatorsBgScene != null)
            {
                activeAnticipatorsBgScene.AddChild(_anticipatorsBgRender);
                AnticipatorsBgActivator =
                    new ReferenceAnticipatorsActivator(anticipatorBgs, animationNameConvention, _anticipatorsBgRender,
                        slotCenter);
                activators.Add(AnticipatorsBgActivator);
            }

            // With neither node present the composite is built from an empty list.
            return new CompositeReelAnimationActivator(activators.ToList());
        }
    }
}
