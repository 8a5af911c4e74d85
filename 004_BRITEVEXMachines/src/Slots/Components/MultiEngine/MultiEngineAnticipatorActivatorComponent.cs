/*
 * For each reel engine, builds an anticipator activator and its foreground and background render
 * objects from scene nodes whose names contain the engine index. Top-level activators go into
 * AnticipatorActivators, and the per-reel activators go into ActivatorsPerEngine keyed by engine
 * index. The base OnStart later binds each per-engine activator to the reel engine at the same
 * index, and the base OnDispose disposes the render objects. ProcessAnticipatorObjects collects
 * anticipator nodes for every anticipation icon across all game configs. The render objects join
 * the tickable tree when the BeginFreeSpins state is entered and leave it when that state is
 * exited.
 */
using System;
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    class MultiEngineAnticipatorActivatorComponent : MultiEngineAnticipatorActivatorComponentBase
    {
        public MultiEngineAnticipatorActivatorComponent(MultiEngineReelConfigComponent configComponent, MultiEngineReelEngineComponent reelEngineComponent) : base(configComponent, reelEngineComponent) { }

        protected override void OnInitialize()
        {
            var seqAnticipatorActivators = new List<IReelAnimationActivator>();
            for (int i = 0; i < ConfigComponent.EnginesCount; i++)
            {
                IReelAnimationActivator reelAnimationActivator;
                IReelAnimationActivator bgAnimationActivator;
                ReferenceAnticipatorsRenderObject anticipatorRenderObject, anticipatorBgRenderObject;

                // Invariant culture keeps the index as plain digits whatever the current locale.
                var engineIndex = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Names are filled in two stages. %e% is replaced by the engine index now, which
                // leaves {0} for an icon id, so engine 1 gives "anticipator_1_{0}" and then
                // "anticipator_1_7" for icon 7, as ProcessAnticipatorObjects formats it. Container
                // names take the index directly, for example "anticipators_0" and "slot_start_0".
                var anticipatorActivator = CreateAnticipatorActivatorInternal(GameEnvironment.RootScene,
                    string.Format(AnticipatorContainerTemplate, i), string.Format(AnticipatorBgContainerTemplate, i),
                    string.Format("slot_start_{0}", i),
                    AnticipatorPerEngineTemplate.Replace(EngineIndexPlaceholder, engineIndex),
                    AnticipatorPerEngineBgTemplate.Replace(EngineIndexPlaceholder, engineIndex),
                    out reelAnimationActivator, out bgAnimationActivator, out anticipatorRenderObject,
                    out anticipatorBgRenderObject);

                seqAnticipatorActivators.Add(anticipatorActivator);

                // Both render objects are kept so the free-spin handlers and the base OnDispose
                // can reach them.
                RenderObjects.Add(anticipatorRenderObject);
                RenderObjects.Add(anticipatorBgRenderObject);

                var reelAnimationActivators = new List<IReelAnimationActivator>();
                // Null out-activators are skipped, so OnStart assigns engines only to activators
                // that exist.
                if (reelAnimationActivator != null)
                    reelAnimationActivators.Add(reelAnimationActivator);
                if (bgAnimationActivator != null)
                    reelAnimationActivators.Add(bgAnimationActivator);

                // The key i is the same index OnStart uses to pick the engine from ReelEngines.
                ActivatorsPerEngine.Add(i, reelAnimationActivators);
            }

            AnticipatorActivators = new System.Collections.ObjectModel.ReadOnlyCollection<IReelAnimationActivator>(seqAnticipatorActivators);
        }

        protected override void ProcessAnticipatorObjects(AbstractNode anticipatorsScene, string anticipatorTemplate, string anticipatorBgTemplate, Dictionary<int, ControlNode> anticipators, Dictionary<int, ControlNode> anticipatorBgs)
        {
            foreach (var gameConfig in ConfigComponent.GameConfigs)
            {
                // An icon may appear in several game configs. The ContainsKey guards keep the
                // first node found and avoid Dictionary.Add throwing on a duplicate key. Nodes
                // that are not found (null) are skipped.
                foreach (int icon in gameConfig.AnticipationConfig.AnticipationIcons)
                {
                    var anticipatorObject = anticipatorsScene.BfSearch<ControlNode>(string.Format(anticipatorTemplate, icon));
                    var anticipatorBgObject = anticipatorsScene.BfSearch<ControlNode>(string.Format(anticipatorBgTemplate, icon));
                    if(anticipatorObject != null && !anticipators.ContainsKey(icon))
                        anticipators.Add(icon, anticipatorObject);
                    if(anticipatorBgObject != null && !anticipatorBgs.ContainsKey(icon))
                        anticipatorBgs.Add(icon, anticipatorBgObject);
                }
            }
        }

        protected override void BeginFreeSpinsOnEntered()
        {
            foreach (ReferenceAnticipatorsRenderObject renderObject in RenderObjects)
                GameEnvironment.TickableObject.AddChild(renderObject);
        }

        protected override void BeginFreeSpinsOnExited()
        {
            foreach (ReferenceAnticipatorsRenderObject renderObject in RenderObjects)
                GameEnvironment.TickableObject.RemoveChild(renderObject);
        }
    }
    
    abstract class MultiEngineAnticipatorActivatorComponentBase : ReferenceAnticipatorsActivatorComponent
    {
        /// <summary>
        /// Public field that stays null until the derived OnInitialize assigns it, with one entry
        /// per engine in engine-index order.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IReelAnimationActivator>
            AnticipatorActivators;

        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;
        /// <summary>
        /// Maps engine index to the activators that need that engine's ReelEngine assigned in
        /// OnStart.
        /// </summary>
        protected readonly Dictionary<int, List<IReelAnimationActivator>> ActivatorsPerEngine;
        protected readonly List<ReferenceAnticipatorsRenderObject> RenderObjects;


        protected const string AnticipatorContainerTemplate = "anticipators_{0}";
        protected const string AnticipatorBgContainerTemplate = "anticipator_bg_{0}";
        protected const string AnticipatorPerEngineTemplate = "anticipator_%e%_{0}"; //%e% - engine index template
        /// <summary>
        /// Background version of the per-engine template; it uses the same %e% and {0}
        /// placeholders.
        /// </summary>
        protected const string AnticipatorPerEngineBgTemplate = "anticipator_bg_%e%_{0}";
        protected const string EngineIndexPlaceholder = "%e%";

        protected MultiEngineAnticipatorActivatorComponentBase(MultiEngineReelConfigComponent configComponent, MultiEngineReelEngineComponent reelEngineComponent)
        {
            ConfigComponent = configComponent;
            ReelEngineComponent = reelEngineComponent;
            RenderObjects = new List<ReferenceAnticipatorsRenderObject>();
            ActivatorsPerEngine = new Dictionary<int, List<IReelAnimationActivator>>();
        }

        protected override void OnStart()
        {
            foreach (KeyValuePair<int, List<IReelAnimationActivator>> keyValuePair in ActivatorsPerEngine)
            {
                // Each key must be a valid index into ReelEngines, otherwise the lookup throws.
                var reelEngine = ReelEngineComponent.ReelEngines[keyValuePair.Key];
                foreach (IReelAnimationActivator reelAnimationActivator in keyValuePair.Value)
                {
                    reelAnimationActivator.Engine = reelEngine;
                }
            }
        }

        protected override void OnDispose()
        {
            // Render objects are disposed here before base cleanup, because this class owns the
            // list.
            foreach (var renderObject in RenderObjects)
                renderObject.Dispose();
            base.OnDispose();
        }
    }
}
