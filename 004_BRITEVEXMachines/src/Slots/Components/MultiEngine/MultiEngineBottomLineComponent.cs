/*
 * Extends the default bottom-line component to keep one BottomLineSystem per reel engine, created,
 * registered, activated and deactivated through the component's lifecycle hooks. While the
 * component is started, it listens for reel direction changes. When hide-symbol info exists for
 * the engine that changed, it hides a bottom symbol that conflicts with that reel's view reel in
 * the current spin response.
 */
using System;
using BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    internal class MultiEngineBottomLineComponent : DefaultBottomLineComponent
    {
        private readonly MultiEngineReelEngineComponent _multiReelEngineComponent;
        /// <summary>
        /// Indexed by engine index. The whole array or any entry may be null, which turns off
        /// hiding for the affected engines.
        /// </summary>
        protected HideSymbolInfo[][] _hideSymbolsInfoPerReelEngine;
        protected BottomLineSystem[] BottomLineSystems;

        public MultiEngineBottomLineComponent(MultiEngineReelEngineComponent multiReelEngineComponent)
        {
            _multiReelEngineComponent = multiReelEngineComponent;
        }

        /// <summary>
        /// Write-only. It can be set at any time because OnReelDirectionChanged reads it on each
        /// event.
        /// </summary>
        public HideSymbolInfo[][] HideSymbolsInfoPerReelEngine
        {
            set { _hideSymbolsInfoPerReelEngine = value; }
        }

        protected override void CreateSystems()
        {
            // Slot i is built from ReelEngines[i], so the engine index from EngineInfo selects the
            // matching system.
            BottomLineSystems = new BottomLineSystem[_multiReelEngineComponent.ReelEngines.Count];
            for (int i = 0; i < _multiReelEngineComponent.ReelEngines.Count; i++)
            {
                BottomLineSystems[i] = new BottomLineSystem(_multiReelEngineComponent.ReelEngines[i], _offsetRatio);
            }
        }

        protected override void RegisterSystems()
        {
            foreach (BottomLineSystem bottomLineSystem in BottomLineSystems)
            {
                bottomLineSystem.Register();
            }
        }

        protected override void OnStart()
        {
            // Subscribing here and unsubscribing in OnStop limits direction handling to the
            // started period.
            _multiReelEngineComponent.ReelDirectionChanged += OnReelDirectionChanged;
            foreach (BottomLineSystem bottomLineSystem in BottomLineSystems)
                bottomLineSystem.Activate();
        }

        protected override void OnStop()
        {
            _multiReelEngineComponent.ReelDirectionChanged -= OnReelDirectionChanged;
            foreach (BottomLineSystem bottomLineSystem in BottomLineSystems)
                bottomLineSystem.Deactivate();
        }

        protected virtual void OnReelDirectionChanged(EngineInfo engineInfo, int reel)
        {
            int engineIndex = engineInfo.Index;
            if (_hideSymbolsInfoPerReelEngine != null && _hideSymbolsInfoPerReelEngine[engineIndex] != null)
            {
                // The cast requires MakeRequest to be a ResponseState<SpinResponseEx>, otherwise
                // it throws InvalidCastException. The changed reel indexes into the current
                // response's ViewReels.
                HideBottomSymbolIfConflictsWithViewReel(BottomLineSystems[engineIndex].CalculateSystem,
                    _hideSymbolsInfoPerReelEngine[engineIndex],
                    ((ResponseState<SpinResponseEx>) StateMachine.MakeRequest).CurrentResponse.ViewReels[reel], reel);
            }
        }
    }
}
