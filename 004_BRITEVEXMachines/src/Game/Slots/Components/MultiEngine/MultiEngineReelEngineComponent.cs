/*
 * Runs one ReelEngine per configured engine and exposes them as a single component. Construction
 * hands this component to the icon enumerator and creates a MultiEngineSwitcher over each engine's
 * bounds. Activity checks, sub-grid extraction and icon generation are all delegated to that
 * switcher. OnInitialize creates, initializes and configures each engine with its own render
 * objects, icon model, reel config and enumerator. It then adds each engine to the root scene and
 * forwards its reel and slot events, tagged with an EngineInfo. OnDispose unsubscribes the stored
 * handlers and disposes each engine.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using System;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    [Obsolete("Class is deprecated, please use DefaultMultiEngineReelEngineComponent instead.")]
    public class MultiEngineReelEngineComponent : ReelEngineComponent, IMultiEngineSwitcher, IReelEngineEvent
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly IMultiEngineIconEnumerator IconEnumeratorComponent;
        protected readonly MultiEngineIconRenderObjectComponent IconRenderObjectComponent;
        protected readonly MultiEngineAnimIconRenderObjectComponent AnimIconRenderObjectComponent;
        /// <summary>
        /// Shares the lazy activity detector, so the detector is fixed the first time the switcher
        /// reads it.
        /// </summary>
        protected readonly MultiEngineSwitcher MultiEngineSwitcher;

        private readonly MultiEngineIconModelComponent _multiEngineIconModelComponent;

        private Action<int> _reelAcceleratedHandler;
        private Action<int> _reelDirectionChangedHandler;
        private Action<int> _reelStoppedHandler;
        private Action _slotAcceleratedHandler;
        private Action _slotStoppedHandler;
        /// <summary>
        /// Wraps whichever detector was set by then, falling back to an AlwaysActiveDetector when
        /// none was.
        /// </summary>
        private readonly Lazy<IActivityDetector> _activityDetectorLazy;
        private IActivityDetector _activityDetector;

        public ReadOnlyCollection<ReelEngine> ReelEngines { get; private set; }

        #region Obsolete Events

        /// <summary>
        /// These hide the base events and carry the engine info; each starts with an empty
        /// delegate, so raising it with no subscribers does not throw.
        /// </summary>
        public new event Action<EngineInfo, int> ReelAccelerated = delegate { };
        public new event Action<EngineInfo, int> ReelDirectionChanged = delegate { };
        public new event Action<EngineInfo, int> ReelStopped = delegate { };
        public new event Action<EngineInfo> SlotsAccelerated = delegate { };
        public new event Action<EngineInfo> SlotsStopped = delegate { };

        #endregion

        public MultiEngineReelEngineComponent(Game game, MultiEngineReelConfigComponent configComponent, IMultiEngineIconEnumerator iconEnumeratorComponent, MultiEngineIconRenderObjectComponent iconRenderObjectComponent, MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent, IconModelComponent iconModelComponent)
            : base(game)
        {
            ConfigComponent = configComponent;
            IconEnumeratorComponent = iconEnumeratorComponent;
            IconRenderObjectComponent = iconRenderObjectComponent;
            AnimIconRenderObjectComponent = animIconRenderObjectComponent;
            // Null when the passed component is not a MultiEngineIconModelComponent, in which case
            // GetIconModel uses the shared model.
            _multiEngineIconModelComponent = iconModelComponent as MultiEngineIconModelComponent;

            IconEnumeratorComponent.WithReelEngineComponent(this);
            _activityDetectorLazy = new Lazy<IActivityDetector>(() => _activityDetector ?? new AlwaysActiveDetector());
            // Reading ReelMappings here triggers the lazy mapping build, so every engine config
            // must already be registered with the config component.
            MultiEngineSwitcher = new MultiEngineSwitcher(_activityDetectorLazy, ConfigComponent.ReelMappings.Select(m => m.Bounds).ToArray());
        }

        public void SetActivityDetector([NotNull] IActivityDetector activityDetector)
        {
            // Once the lazy detector value exists the switcher may already be using it, so a later
            // replacement is refused.
            if (_activityDetectorLazy.IsValueCreated)
            {
                throw new InvalidOperationException("The engine switcher already created, please set active detector before get switcher.");
            }

            _activityDetector = activityDetector;
        }

        public bool WasActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return MultiEngineSwitcher.WasActiveGameField(gameFieldId, response);
        }

        public bool WillBeActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return MultiEngineSwitcher.WillBeActiveGameField(gameFieldId, response);
        }

        public List<List<int>> ExtractSubViewReels(int gameFieldId, List<List<int>> viewReels)
        {
            return MultiEngineSwitcher.ExtractSubViewReels(gameFieldId, viewReels);
        }

        public IReadOnlyList<ReelLinePositionIconInfo> GenerateIcons(SpinResponseEx response)
        {
            return MultiEngineSwitcher.GenerateIcons(response);
        }

        protected override void OnInitialize()
        {
            var current = new List<ReelEngine>(ConfigComponent.EnginesCount);
            for (int i = 0; i < ConfigComponent.EnginesCount; i++)
            {
                var engine = CreateReelEngine(i);
                engine.Initialize();
                engine.Configure();
                current.Add(engine);
                // Wrapping the engine in an updatable scene object adds it to the root scene's
                // updates.
                GameEnvironment.RootScene.AddChild(new UpdatebleSceneObject(Game, engine));

                // Each handler closes over its own info, so events from engine 1 arrive with Index
                // 1.
                var info = new EngineInfo(i, engine);
                _reelAcceleratedHandler = (reel) => OnReelAccelerated(info, reel);
                engine.ReelAccelerated += _reelAcceleratedHandler;
                _reelDirectionChangedHandler = (reel) => OnReelDirectionChanged(info, reel);
                engine.ReelDirectionChange += _reelDirectionChangedHandler;
                _reelStoppedHandler = (reel) => OnReelStopped(info, reel);
                engine.ReelStoped += _reelStoppedHandler;
                _slotAcceleratedHandler = () => OnSlotAccelerated(info);
                engine.SlotsAccelerated += _slotAcceleratedHandler;
                _slotStoppedHandler = () => OnSlotStopped(info);
                engine.SlotsStoped += _slotStoppedHandler;
            }

            ReelEngines = new ReadOnlyCollection<ReelEngine>(current);
        }

        protected virtual ReelEngine CreateReelEngine(int index)
        {
            // Each per-engine list is indexed by engine number, so every list must have at least
            // EnginesCount entries.
            return new ReelEngine(Game, IconRenderObjectComponent.IconRenderObjects[index], AnimIconRenderObjectComponent.AnimIconRenderObjects[index],
                GetIconModel(index), ConfigComponent.ReelConfigs[index], IconEnumeratorComponent.IconEnumerators[index]);
        }

        protected IIconModel GetIconModel(int index)
        {
            if (_multiEngineIconModelComponent == null)
            {
                return GameEnvironment.IconModel;
            }

            return _multiEngineIconModelComponent.IconModels[index];
        }

        protected override void OnDispose()
        {
            foreach (var engine in ReelEngines)
            {
                var baseEngine = (ReelEngineBase)engine;
                baseEngine.ReelAccelerated -= _reelAcceleratedHandler;
                baseEngine.ReelDirectionChange -= _reelDirectionChangedHandler;
                baseEngine.ReelStoped -= _reelStoppedHandler;
                baseEngine.SlotsAccelerated -= _slotAcceleratedHandler;
                baseEngine.SlotsStoped -= _slotStoppedHandler;
                baseEngine.Dispose();
            }
        }

        protected virtual void OnSlotStopped(EngineInfo engineInfo)
        {
            SlotsStopped(engineInfo);
        }

        protected virtual void OnReelDirectionChanged(EngineInfo engineInfo, int reel)
        {
            ReelDirectionChanged(engineInfo, reel);
        }

        protected virtual void OnReelAccelerated(EngineInfo engineInfo, int reel)
        {
            ReelAccelerated(engineInfo, reel);
        }

        protected virtual void OnReelStopped(EngineInfo engineInfo, int reel)
        {
            ReelStopped(engineInfo, reel);
        }

        private void OnSlotAccelerated(EngineInfo engineInfo)
        {
            SlotsAccelerated(engineInfo);
        }
    }

    /// <summary>
    /// Tags forwarded events with the engine's position and its instance.
    /// </summary>
    public struct EngineInfo
    {
        public readonly int Index;
        public readonly ReelEngine Engine;

        public EngineInfo(int index, ReelEngine engine)
        {
            Index = index;
            Engine = engine;
        }
    }
}
