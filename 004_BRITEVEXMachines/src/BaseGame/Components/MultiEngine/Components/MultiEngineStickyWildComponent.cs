/*
 * Keeps sticky wilds working on several reel engines at once by giving each engine its own pair of
 * systems built through StickyIconUtils, one on AccelerationInterpolate and one on
 * BrakingCalculationInfo. OnInitialize creates the pairs in ReelEngines order,
 * RegisterWildStickySystems turns them on, and OnEndFreeSpins turns them off and clears that
 * engine's sticky icon entities. Both hooks may first swap the draw order of an engine's line and
 * icon layers, so registration and the end of free spins each flip that order once.
 */
using System.Collections.Generic;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    internal class MultiEngineStickyWildComponent : StickyWildComponent
    {
        private readonly MultiEngineReelEngineComponent _reelEngineComponent;
        private readonly MultiEngineLineRendererComponent _lineRendererComponent;
        private readonly MultiEngineAnimIconRenderObjectComponent _animIconRenderObjectComponent;

        private readonly MultiEngineReelConfigComponent _configComponent;

        /// <summary>
        /// Entry i in both lists belongs to the i-th reel engine; the lists stay empty until
        /// OnInitialize runs.
        /// </summary>
        private readonly List<AbstractSystem> _antiAccelerationSystems;
        private readonly List<AbstractSystem> _antiBreakingSystems;

        /// <summary>
        /// When true, SwapDrawOrder exchanges layer draw orders; when false it does nothing.
        /// </summary>
        public bool SwapDrawOrders { get; set; }

        public MultiEngineStickyWildComponent(
            MultiEngineReelEngineComponent reelEngineComponent,
            MultiEngineReelConfigComponent configComponent,
            MultiEngineLineRendererComponent lineRendererComponent,
            MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent)
        {
            _reelEngineComponent = reelEngineComponent;
            _lineRendererComponent = lineRendererComponent;
            _animIconRenderObjectComponent = animIconRenderObjectComponent;
            _configComponent = configComponent;

            _antiAccelerationSystems = new List<AbstractSystem>();
            _antiBreakingSystems = new List<AbstractSystem>();
        }

        protected override void OnInitialize()
        {
            foreach (var reelEngine in _reelEngineComponent.ReelEngines)
            {
                _antiAccelerationSystems.Add(StickyIconUtils.CreateSystem(reelEngine.EntitiesEngine, ComponentNames.AccelerationInterpolate));
                _antiBreakingSystems.Add(StickyIconUtils.CreateSystem(reelEngine.EntitiesEngine, ComponentNames.BrakingCalculationInfo));
            }
        }

        protected override void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            // Loops over EnginesCount, not the list length, so the lists must hold at least that
            // many systems or indexing throws.
            for (int i = 0; i < _configComponent.EnginesCount; i++)
            {                
                SwapDrawOrder(i);
                // The engine is read from the system before both systems are unregistered, then
                // used for the entity cleanup.
                var engine = _antiAccelerationSystems[i].Engine;

                _antiAccelerationSystems[i].Unregister();
                _antiBreakingSystems[i].Unregister();

                engine.RemoveAllStickyIconEntities();
            }
        }

        protected override void RegisterWildStickySystems()
        {
            for (int i = 0; i < _configComponent.EnginesCount; i++)
            {
                SwapDrawOrder(i);
                _antiAccelerationSystems[i].Register();
                _antiBreakingSystems[i].Register();
            }
        }

        /// <summary>
        /// Exchanges the parent DrawOrder values of engine index's line renderer and animated icon
        /// renderer. Example: a lines parent at 5 and an icons parent at 7 become 7 and 5; a second
        /// call restores 5 and 7.
        /// </summary>
        private void SwapDrawOrder(int index)
        {
            if (SwapDrawOrders)
            {
                var lines = _lineRendererComponent.LineRenderObjects[index];
                // The as cast yields null when the render object isn't a LinesSceneObject, which
                // leads to the early return below.
                var icons = _animIconRenderObjectComponent.AnimIconRenderObjects[index] as LinesSceneObject;
                if (lines == null || icons == null)
                {
                    return;
                }

                var drawOrder = lines.Parent.DrawOrder;
                lines.Parent.DrawOrder = icons.Parent.DrawOrder;
                icons.Parent.DrawOrder = drawOrder;

            }
        }
    }
}
