/*
 * Finds one border and one background node per anticipation icon in the anticipator scene
 * resource, then hands them to an optional optimizer. It attaches two render objects under the
 * "anticipators" and "anticipators_bg" holders of the reel scene, and returns a composite of the
 * activators it could create. OnStart later gives each created activator the reel engine. While
 * free spins are active the same render objects are also children of the game's tickable object:
 * they are added when free spins begin and removed when they end.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal partial class ReferenceAnticipatorsActivatorComponent : AnticipatorActivatorComponent
    {
        /// <summary>
        /// Resource path, shared with subclasses that build and read the same scene.
        /// </summary>
        protected const string AnticipatorsPath = "anticipators/scene.object";

        /// <summary>
        /// Border node name per icon, e.g. icon 3 gives "anticipator_3"; the background template
        /// gives "anticipator_bg_3".
        /// </summary>
        protected const string AnticipatorTemplate = "anticipator_{0}";
        protected const string AnticipatorBgTemplate = "anticipator_bg_{0}";

        /// <summary>
        /// Optional; when null, the collected borders and backgrounds are used as found.
        /// </summary>
        public IAnticipatorOptimizer Optimizer;

        private ReferenceAnticipatorsRenderObject _anticipatorsRender;
        private ReferenceAnticipatorsRenderObject _anticipatorsBgRender;

        public IReelAnimationActivator AnticipatorsActivator { get; protected set; }
        public IReelAnimationActivator AnticipatorsBgActivator { get; protected set; }

        protected override void OnInitialize()
        {
            // OnLoad runs before the base initialization.
            OnLoad();

            base.OnInitialize();
        }

        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            var anticipators = new Dictionary<int, SceneObject>();
            var anticipatorsBg = new Dictionary<int, SceneObject>();
            var nameConvention = new AnimationNameConvention();
            var anticipatorsConfig = ResourceManager.Get<SceneObject>(AnticipatorsPath);

            var anticipatorsHolder = rootScene.BFSearch<SceneObject>("anticipators");
            var anticipatorsBgHolder = rootScene.BFSearch<SceneObject>("anticipators_bg");
            var anticipatorWindow = rootScene.BFSearch<SceneObject>("slot_start").Model.Position;

            _anticipatorsRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);
            _anticipatorsBgRender = new ReferenceAnticipatorsRenderObject(rootScene.Game);

            foreach (var icon in GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons)
            {
                SceneObject border = anticipatorsConfig.BFSearch<SceneObject>(string.Format(AnticipatorTemplate, icon));
                SceneObject background = anticipatorsConfig.BFSearch<SceneObject>(string.Format(AnticipatorBgTemplate, icon));

                // Icons with no matching node are left out of the dictionaries rather than
                // failing.
                if (border != null)
                    anticipators.Add(icon, border);
                if (background != null)
                    anticipatorsBg.Add(icon, background);
            }

            if (Optimizer != null)
            {
                // The optimizer is only called for a collection that has at least one entry.
                if (anticipatorsBg.Count > 0) Optimizer.OptimizeAnticipatorBackgrounds(anticipatorsBg.Values);
                if (anticipators.Count > 0) Optimizer.OptimizeAnticipatorBorders(anticipators.Values);
            }

            {
                var animationActivators = new List<IReelAnimationActivator>();

                // Each activator exists only if its holder is in the reel scene, so either
                // property can remain null.
                if (anticipatorsHolder != null)
                {
                    anticipatorsHolder.AddChild(_anticipatorsRender);
                    AnticipatorsActivator = new ReferenceAnticipatorsActivator(anticipators, nameConvention,
                        _anticipatorsRender, anticipatorWindow);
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

        protected override void OnStart()
        {
            // Null checks match the case where CreateAnticipatorActivator found no holder for that
            // activator.
            if(AnticipatorsActivator != null)
                AnticipatorsActivator.Engine = GameEnvironment.ReelEngine;

            if(AnticipatorsBgActivator != null)
                AnticipatorsBgActivator.Engine = GameEnvironment.ReelEngine;
        }

        protected override void BeginFreeSpinsOnEntered()
        {
            base.BeginFreeSpinsOnEntered();

            // The renders join the tickable object only for the free-spins run;
            // BeginFreeSpinsOnExited removes the same two objects.
            GameEnvironment.TickableObject.AddChild(_anticipatorsRender);
            GameEnvironment.TickableObject.AddChild(_anticipatorsBgRender);
        }

        protected override void BeginFreeSpinsOnExited()
        {
            base.BeginFreeSpinsOnExited();

            GameEnvironment.TickableObject.RemoveChild(_anticipatorsRender);
            GameEnvironment.TickableObject.RemoveChild(_anticipatorsBgRender);
        }
    }
}
