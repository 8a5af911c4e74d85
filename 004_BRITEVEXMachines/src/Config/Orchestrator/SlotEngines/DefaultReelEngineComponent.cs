/*
 * Wraps a reel engine for the game and re-raises its per-reel and whole-slot notifications as
 * events that carry an EngineInfo describing the engine. OnInitialize subscribes one stored lambda
 * per engine event, and OnDispose removes those same lambdas. Direction-change notifications are
 * turned into a gap-free, ascending run of reel indexes through a counter that is reset when the
 * slots stop. The rhombus subclass keeps all of this wiring and only supplies a different engine
 * from CreateReelEngine.
 */
using System;
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public class DefaultReelEngineComponent : ReelEngineComponent, IReelEngineEvent
    {
        public DefaultReelEngineComponent(Game game) : base(game)
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            ReelEngine reelEngine = GameEnvironment.ReelEngine;

            // Built once per initialization, so every event raised by this component carries the
            // same EngineInfo instance.
            EngineInfo engineInfo = new EngineInfo(0, reelEngine);

            // Each handler is kept in a field because unsubscribing needs the identical delegate
            // instance; writing a new lambda in OnDispose would not match and would leave the
            // subscription in place.
            _reelAcceleratedHandler = reel => OnReelAccelerated(engineInfo, reel);
            reelEngine.ReelAccelerated += _reelAcceleratedHandler;

            _reelDirectionChangedHandler = reel => OnReelDirectionChanged(engineInfo, reel);
            reelEngine.ReelDirectionChange += _reelDirectionChangedHandler;

            _reelStoppedHandler = reel => OnReelStopped(engineInfo, reel);
            reelEngine.ReelStoped += _reelStoppedHandler;

            _slotAcceleratedHandler = () => OnSlotAccelerated(engineInfo);
            reelEngine.SlotsAccelerated += _slotAcceleratedHandler;

            _slotStoppedHandler = () => OnSlotStopped(engineInfo);
            reelEngine.SlotsStoped += _slotStoppedHandler;
        }

        /// <summary>
        /// Detaches from the engine before base disposal, while GameEnvironment.ReelEngine can
        /// still be read.
        /// </summary>
        protected override void OnDispose()
        {
            ReelEngineBase reelEngine = GameEnvironment.ReelEngine;
            reelEngine.ReelAccelerated -= _reelAcceleratedHandler;
            reelEngine.ReelDirectionChange -= _reelDirectionChangedHandler;
            reelEngine.ReelStoped -= _reelStoppedHandler;
            reelEngine.SlotsAccelerated -= _slotAcceleratedHandler;
            reelEngine.SlotsStoped -= _slotStoppedHandler;
            base.OnDispose();
        }

        protected override ReelEngine CreateReelEngine(Game game)
        {
            return new DefaultReelEngine(game, GameEnvironment.IconRenderObject, GameEnvironment.AnimIconRenderObject,
                GameEnvironment.IconModel, GameEnvironment.ReelConfig, GameEnvironment.IconEnumerator);
        }

        private void OnReelAccelerated(EngineInfo engineInfo, int reel)
        {
            ReelAccelerated(engineInfo, reel);
        }

        /// <summary>
        /// Raises ReelDirectionChanged for every index from the current count up to the reported
        /// reel, so skipped reels are still reported, in order. Example: count 0 and reel 2 gives
        /// delta 3, raising indexes 0, 1 and 2 and leaving the count at 3. A reel at or below an
        /// index already raised gives delta of zero or less and raises nothing.
        /// </summary>
        private void OnReelDirectionChanged(EngineInfo engineInfo, int reel)
        {
            int delta = reel + 1 - _stoppedReelsCount;
            for (int i = 0; i < delta; ++i)
            {
                ++_stoppedReelsCount;
                ReelDirectionChanged(engineInfo, _stoppedReelsCount - 1);
            }
        }

        private void OnReelStopped(EngineInfo engineInfo, int reel)
        {
            ReelStopped(engineInfo, reel);
        }

        private void OnSlotAccelerated(EngineInfo engineInfo)
        {
            SlotsAccelerated(engineInfo);
        }

        /// <summary>
        /// Resets the counter before raising, so the next spin's direction changes start again at
        /// index 0.
        /// </summary>
        private void OnSlotStopped(EngineInfo engineInfo)
        {
            _stoppedReelsCount = 0;
            SlotsStopped(engineInfo);
        }

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check even when
        /// nobody has subscribed.
        /// </summary>
        public event Action<EngineInfo, int> ReelAccelerated = (a, b) => { };
        public event Action<EngineInfo, int> ReelDirectionChanged = (a, b) => { };
        public event Action<EngineInfo, int> ReelStopped = (a, b) => { };
        public event Action<EngineInfo> SlotsAccelerated = (a) => { };
        public event Action<EngineInfo> SlotsStopped = (a) => { };

        private Action<int> _reelAcceleratedHandler;
        private Action<int> _reelDirectionChangedHandler;
        private Action<int> _reelStoppedHandler;
        private Action _slotAcceleratedHandler;
        private Action _slotStoppedHandler;
        private int _stoppedReelsCount;
    }

    public class DefaultRhombusSlotReelEngineComponent : DefaultReelEngineComponent
    {
        public DefaultRhombusSlotReelEngineComponent(Game game) : base(game)
        { }

        /// <summary>
        /// Adds the game config to the arguments given to the rhombus engine; all subscriptions
        /// come from the base class.
        /// </summary>
        protected override ReelEngine CreateReelEngine(Game game)
        {
            return new RhombusSlot.RhombusSlotReelEngine(Game, GameEnvironment.IconRenderObject,
                GameEnvironment.AnimIconRenderObject, GameEnvironment.IconModel, GameEnvironment.ReelConfig,
                GameEnvironment.IconEnumerator, GameEnvironment.GameConfig);
        }
    }
}
