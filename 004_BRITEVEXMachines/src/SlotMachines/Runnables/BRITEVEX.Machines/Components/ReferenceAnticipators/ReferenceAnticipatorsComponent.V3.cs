/*
 * Builds reel anticipator activators for a scene. It loads the anticipators scene, picks per-icon
 * anticipator and background nodes by name template, and runs the optimizer on them when one
 * exists. A render object goes under each holder found in the root scene. Each existing holder
 * gets an activator, returned through an out parameter and also combined into the returned
 * composite, while a missing holder leaves its out activator null. Both render objects are created
 * even when their holder is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal partial class ReferenceAnticipatorsActivatorComponent
    {
        protected virtual void OnLoad()
        {
            ResourceManager.Build<SceneObject>(AnticipatorsPath);
        }

        protected IReelAnimationActivator CreateAnticipatorActivatorInternal(SceneObject rootScene,
            string anticipatorsHolderId, string anticipatorsBgHolderId, string windowId,
            string anticipatorTemplate, string anticipatorBgTemplate,
            out IReelAnimationActivator anticipatorsActivator, out IReelAnimationActivator anticipatorsBgActivator,
            out ReferenceAnticipatorsRenderObject anticipatorsRender, out ReferenceAnticipatorsRenderObject anticipatorsBgRender)
        {
            // Builds the scene again before getting it, as OnLoad does.
            ResourceManager.Build<SceneObject>(AnticipatorsPath);
            var anticipatorsScene = SceneObjectNode.AsNode(ResourceManager.Get<SceneObject>(AnticipatorsPath));

            var anticipatorNodes = new Dictionary<int, ControlNode>();
            var anticipatorBgNodes = new Dictionary<int, ControlNode>();
            ProcessAnticipatorObjects(anticipatorsScene, anticipatorTemplate, anticipatorBgTemplate, anticipatorNodes, anticipatorBgNodes);

            // Turned into SceneObject maps keyed by icon for the optimizer and the activators.
            var anticipators = anticipatorNodes.ToDictionary(pair => pair.Key, pair => (SceneObject)pair.Value);
            var anticipatorsBg = anticipatorBgNodes.ToDictionary(pair => pair.Key, pair => (SceneObject)pair.Value);

            // Each optimizer call is skipped when its map is empty.
            if (Optimizer != null)
            {
                if (anticipatorsBg.Count > 0) Optimizer.OptimizeAnticipatorBackgrounds(anticipatorsBg.Values);
                if (anticipators.Count > 0) Optimizer.OptimizeAnticipatorBorders(anticipators.Values);
            }

            var nameConvention = new AnimationNameConvention();
            var anticipatorsHolder = rootScene.BFSearch<SceneObject>(anticipatorsHolderId);
            var anticipatorsBgHolder = rootScene.BFSearch<SceneObject>(anticipatorsBgHolderId);
            // The window node must exist, since its Model is read with no check, while missing
            // holders are handled below.
            var anticipatorWindow = rootScene.BFSearch<SceneObject>(windowId).Model.Position;

            anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            // Out parameters must be assigned on every path, so both start as null.
            anticipatorsActivator = null;
            anticipatorsBgActivator = null;

            var animationActivators = new List<IReelAnimationActivator>();
            if (anticipatorsHolder != null)
            {
                anticipatorsHolder.AddChild(anticipatorsRender);
                anticipatorsActivator = new ReferenceAnticipatorsActivator(anticipators, nameConvention, anticipatorsRender, anticipatorWindow);
                animationActivators.Add(anticipatorsActivator);
            }
            if (anticipatorsBgHolder != null)
            {
                anticipatorsBgHolder.AddChild(anticipatorsBgRender);
                anticipatorsBgActivator = new ReferenceAnticipatorsActivator(anticipatorsBg, nameConvention, anticipatorsBgRender, anticipatorWindow);
                animationActivators.Add(anticipatorsBgActivator);
            }

            return new CompositeReelAnimationActivator(animationActivators);
        }

        /// <summary>
        /// For each anticipation icon, both templates are formatted with the icon as {0}; for
        /// example, the template "anticipator_{0}" with icon 7 searches for "anticipator_7". Only
        /// nodes that are found are added, and for a repeated icon the first entry is kept.
        /// </summary>
        protected virtual void ProcessAnticipatorObjects(AbstractNode anticipatorsScene, string anticipatorTemplate, string anticipatorBgTemplate,
            Dictionary<int, ControlNode> anticipators, Dictionary<int, ControlNode> anticipatorBgs)
        {
            foreach (int icon in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                var anticipatorObject = anticipatorsScene.BfSearch<ControlNode>(string.Format(anticipatorTemplate, icon));
                var anticipatorBgObject = anticipatorsScene.BfSearch<ControlNode>(string.Format(anticipatorBgTemplate, icon));
                if (anticipatorObject != null && !anticipators.ContainsKey(icon))
                    anticipators.Add(icon, anticipatorObject);
                if (anticipatorBgObject != null && !anticipatorBgs.ContainsKey(icon))
                    anticipatorBgs.Add(icon, anticipatorBgObject);
            }
        }
    }
}
