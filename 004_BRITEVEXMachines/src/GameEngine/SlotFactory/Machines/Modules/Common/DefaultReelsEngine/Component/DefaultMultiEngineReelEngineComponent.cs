/*
 * Gives each engine a DefaultReelEngine and turns reel-numbered stop, accelerate and
 * direction-change callbacks into a gap-free, in-order run of base calls. Three per-engine
 * counters record how many reels have already been reported for each kind of callback. When a
 * callback names a reel further ahead, the skipped lower reels are reported first. OnSlotStopped
 * sets all three counters for that engine back to zero, so the next spin again counts from reel 0.
 * InitData applies a configuration dictionary to this component through a
 * MultiEngineReelEngineConfigBuilder.
 */
using System.Collections.Generic;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.Assemblers.InitData;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public class DefaultMultiEngineReelEngineComponent : MultiEngineReelEngineComponent, IFeatureCore
    {
        /// <summary>
        /// Each array has one slot per engine, indexed by EngineInfo.Index and sized from
        /// EnginesCount. A slot holds the next reel number still to be reported.
        /// </summary>
        private readonly int[] _reelStoppedCounts;
        private readonly int[] _reelAcceleratedCounts;
        private readonly int[] _reelDirectionChangedCounts;

        public DefaultMultiEngineReelEngineComponent(Evtero.Game game, MultiEngineReelConfigComponent configComponent, IMultiEngineIconEnumerator iconEnumeratorComponent, MultiEngineIconRenderObjectComponent iconRenderObjectComponent, MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent, IconModelComponent iconModelComponent) : base(game, configComponent, iconEnumeratorComponent, iconRenderObjectComponent, animIconRenderObjectComponent, iconModelComponent)
        {
            _reelStoppedCounts = new int[configComponent.EnginesCount];
            _reelAcceleratedCounts = new int[configComponent.EnginesCount];
            _reelDirectionChangedCounts = new int[configComponent.EnginesCount];
        }

        /// <summary>
        /// Takes the entry at the same index from each per-engine list (render objects, animated
        /// render objects, icon model, reel config, icon enumerator), so every list needs an entry
        /// for each engine index.
        /// </summary>
        protected override global::ReelsEngine.ReelEngine CreateReelEngine(int index)
        {
            return new DefaultReelEngine(Game,
                IconRenderObjectComponent.IconRenderObjects[index],
                AnimIconRenderObjectComponent.AnimIconRenderObjects[index],
                GetIconModel(index), ConfigComponent.ReelConfigs[index],
                IconEnumeratorComponent.IconEnumerators[index]);
        }

        protected override void OnReelStopped(EngineInfo engineInfo, int reel)
        {
            // Example: the counter is 1 and reel 3 stops, so the count is 3. The base is then
            // called for reels 1, 2 and 3, and the counter ends at 4. A reel that was already
            // reported gives zero or less, and the loop does nothing.
            int numStoppedReels = reel + 1 - _reelStoppedCounts[engineInfo.Index];
            for (int i = 0; i < numStoppedReels; ++i)
            {
                base.OnReelStopped(engineInfo, _reelStoppedCounts[engineInfo.Index]);
                ++_reelStoppedCounts[engineInfo.Index];
            }
        }

        protected override void OnReelAccelerated(EngineInfo engineInfo, int reel)
        {
            int numAcceleratedReels = reel + 1 - _reelAcceleratedCounts[engineInfo.Index];
            for (int i = 0; i < numAcceleratedReels; ++i)
            {
                base.OnReelAccelerated(engineInfo, _reelAcceleratedCounts[engineInfo.Index]);
                ++_reelAcceleratedCounts[engineInfo.Index];
            }
        }

        protected override void OnReelDirectionChanged(EngineInfo engineInfo, int reel)
        {
            int numReelDirectionChangedReels = reel + 1 - _reelDirectionChangedCounts[engineInfo.Index];
            for (int i = 0; i < numReelDirectionChangedReels; ++i)
            {
                base.OnReelDirectionChanged(engineInfo, _reelDirectionChangedCounts[engineInfo.Index]);
                ++_reelDirectionChangedCounts[engineInfo.Index];
            }
        }

        protected override void OnSlotStopped(EngineInfo engineInfo)
        {
            // The counters are cleared before the base call, so they are already zero when
            // anything reacting to the slot stop runs.
            _reelStoppedCounts[engineInfo.Index] = 0;
            _reelAcceleratedCounts[engineInfo.Index] = 0;
            _reelDirectionChangedCounts[engineInfo.Index] = 0;

            base.OnSlotStopped(engineInfo);
        }

        public void InitData(Dictionary<string, object> data)
        {
            var builder = new MultiEngineReelEngineConfigBuilder();
            builder.ApplyConfig(data, this);
        }
    }
}
