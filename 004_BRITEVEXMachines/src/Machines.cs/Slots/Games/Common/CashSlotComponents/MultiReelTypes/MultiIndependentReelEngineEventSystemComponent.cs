/*
 * Tracks when icon reels stop for engines in independent mode, where each cell of the grid spins
 * as its own reel. Each engine keeps a counter per reel that goes up when the reel starts
 * animating and down when it becomes idle, and the base OnReelStopped fires only when that counter
 * returns to zero. Counters are sized at initialization. The selector that marks the independent
 * engines must be ready by then, because OnStart and OnStop use it to choose which render objects
 * to follow. Stopping notices go out through IconReelStopped, and the slot-wide idle state is
 * forwarded to OnSlotStop.
 */
using System;
using Linq.Extras;
using Evtero;
using BRITEVEX.Machines.Slots.Components.IconReel;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.EventSystem;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes
{
    public class MultiIndependentReelEngineEventSystemComponent : BaseEngineEventSystemComponent
    {
        /// <summary>
        /// When left null, OnInitialize builds a default from CashSlotConstants; a replacement must
        /// be set before initialization.
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        private readonly MultiEngineIconRenderObjectComponent _iconReelIconRenderObjectComponent;
        private readonly MultiEngineReelConfigComponent _multiEngineReelConfigComponent;
        /// <summary>
        /// Indexed first by engine id, then by the reel index the render object reports.
        /// </summary>
        private int[][] _reelActiveCounters;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action<int, int> IconReelStopped = (a, b) => { };

        public MultiIndependentReelEngineEventSystemComponent(MultiEngineIconRenderObjectComponent iconReelIconRenderObjectComponent, MultiEngineReelConfigComponent multiEngineReelConfigComponent)
        {
            _iconReelIconRenderObjectComponent = iconReelIconRenderObjectComponent;
            _multiEngineReelConfigComponent = multiEngineReelConfigComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds, CashSlotConstants.IndependentReelsModeIds);
            }
            _reelActiveCounters = new int[_multiEngineReelConfigComponent.EnginesCount][];

            for (int i = 0; i < _reelActiveCounters.Length; i++)
            {
                // Independent engines count per cell: 5 columns and 3 rows give 15 counters, while
                // any other engine gets 5, one per column.
                if (CashReelsModeIdSelector.IndependentReelsModeIds.ContainsValue(i))
                {
                    _reelActiveCounters[i] = new int[_multiEngineReelConfigComponent.SlotsParams[i].SlotColumns * _multiEngineReelConfigComponent.SlotsParams[i].SlotRows];
                }
                else
                {
                    _reelActiveCounters[i] = new int[_multiEngineReelConfigComponent.SlotsParams[i].SlotColumns];
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            for (var i = 0; i < _iconReelIconRenderObjectComponent.IconRenderObjects.Count; i++)
            {
                // Only independent engines are followed, and the cast throws if their render
                // object is not an IconReelIconsSceneObject.
                if (CashReelsModeIdSelector.IndependentReelsModeIds.ContainsValue(i))
                {
                    ((IconReelIconsSceneObject)_iconReelIconRenderObjectComponent.IconRenderObjects[i]).OnSlotStateChanged += OnSlotStateChanged;
                    ((IconReelIconsSceneObject)_iconReelIconRenderObjectComponent.IconRenderObjects[i]).OnReelStateChanged += OnReelStateChanged;
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            for (var i = 0; i < _iconReelIconRenderObjectComponent.IconRenderObjects.Count; i++)
            {
                if (CashReelsModeIdSelector.IndependentReelsModeIds.ContainsValue(i))
                {
                    ((IconReelIconsSceneObject)_iconReelIconRenderObjectComponent.IconRenderObjects[i]).OnSlotStateChanged -= OnSlotStateChanged;
                    ((IconReelIconsSceneObject)_iconReelIconRenderObjectComponent.IconRenderObjects[i]).OnReelStateChanged -= OnReelStateChanged;
                }
            }
        }

        private void OnSlotStateChanged(IconReelSlotState newState)
        {
            if (newState == IconReelSlotState.Idle)
            {
                OnSlotStop();
            }
        }

        private void OnReelStateChanged(int reelIndex, int lineIndex, IconReelSlotState newState)
        {
            switch (newState)
            {
                case IconReelSlotState.Animating:
                    // The engine is picked from CurrentResponse's free-spin flag, and each start
                    // of animation adds one to that reel's counter.
                    _reelActiveCounters[CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse)][reelIndex] = _reelActiveCounters[CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse)][reelIndex] + 1;
                    break;
                case IconReelSlotState.Stopping:
                    // Reports the reel and line as soon as stopping begins, before the counter
                    // changes.
                    IconReelStopped(reelIndex, lineIndex);
                    break;
                case IconReelSlotState.Idle:
                    // Falls back to StartGameResponse when PreviousResponse is null.
                    SpinResponseEx spinResponse = PreviousResponse ?? StartGameResponse;
                    _reelActiveCounters[CashReelsModeIdSelector.GetIndependentReelsModeId(spinResponse)][reelIndex] = _reelActiveCounters[CashReelsModeIdSelector.GetIndependentReelsModeId(spinResponse)][reelIndex] - 1;
                    // Two Animating events followed by one Idle leave the counter at 1, so the
                    // reel counts as stopped only after its second Idle.
                    if (_reelActiveCounters[CashReelsModeIdSelector.GetIndependentReelsModeId(spinResponse)][reelIndex] == 0)
                    {
                        OnReelStopped(reelIndex);
                    }
                    break;
            }
        }
    }
}
