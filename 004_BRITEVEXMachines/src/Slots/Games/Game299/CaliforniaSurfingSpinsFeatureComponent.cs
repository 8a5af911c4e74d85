/*
 * Plays a surfer animation over each reel that lands fully covered by the long wild icon, and
 * later swaps those long wild icons to other drawable indexes. Initialization finds the wave
 * object and one surfer object per column, spaces the surfers' draw orders, and takes the largest
 * wild id as the long wild. Entering the request state plays the surfers one reel after another.
 * Leaving that state disables the bottom panel when such reels exist, and the panel is enabled
 * again after the last surfer. Reel acceleration, line changes outside configuration, and the end
 * of free spins all hide the surfers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.BaseStateMachine.Reelspin;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Game299
{
    public class CaliforniaSurfingSpinsFeatureComponent : SlotComponentBase
    {
        private const int LongIconsOffset = 1000;
        private const string WaveObjectId = "wave_cont";
        private const string SerfersPattern = "serfer_cont_{0}";
        private const string DefaultState = "default";
        private const string ShowState = "show";

        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly BetManager _betManager;

        private SceneObject _waveObject;
        private SceneObject[] _serferObjects;
        private GameStateMachine<SpinResponseEx> _stateMachine;
        private ReelEngine _reelEngine;
        /// <summary>
        /// Largest id in the wild icon list; a reel counts as stacked only when every row shows
        /// this id.
        /// </summary>
        private int _longWildIconIndex;

        public CaliforniaSurfingSpinsFeatureComponent(MachinesEventAggregator machinesEventAggregator, BetManager betManager)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _betManager = betManager;
        }

        protected override void OnInitialize()
        {
            _waveObject = GameEnvironment.RootScene.FindById<SceneObject>(WaveObjectId);
            _serferObjects = new SceneObject[Params.SlotColumns];
            for (var i = 0; i < Params.SlotColumns; i++)
            {
                _serferObjects[i] = GameEnvironment.RootScene.FindById<SceneObject>(string.Format(SerfersPattern, i));
            }
            CorrectSerferObjectsDrawOrder();

            _longWildIconIndex = Params.WildIcons.Max();

            _stateMachine = GameEnvironment.GameStateMachine;
            _reelEngine = GameEnvironment.ReelEngine;

            _stateMachine.MakeRequest.Entered += ShowSurfingAnimation;

        }

        private void CorrectSerferObjectsDrawOrder()
        {
            // Each surfer after the first sits two draw orders above the previous one, which
            // leaves a free slot under every surfer for the wave. A base of 10 gives 12, 14 and 16
            // for columns 1 to 3.
            var baseDrawOrder = _serferObjects[0].DrawOrder;
            for (var i = 1; i < _serferObjects.Length; i++)
            {
                _serferObjects[i].DrawOrder = baseDrawOrder += 2;
            }
        }

        protected override void OnStart()
        {
            _reelEngine.ReelAccelerated += HideOnReelAccelerated;
            _betManager.LinesChanged += LinesChanged;
            _stateMachine.EndFreeSpinToIdle.Triggered += HideOnFreespinEnded;

            // Uses the same reel check as the animation, so the panel is disabled only in the
            // cases where ShowSurfingAnimation later enables it.
            _stateMachine.MakeRequest.Exited += BlockBottomPanel;
        
        }

        private void LinesChanged(int lines, bool isConfigureLines)
        {
            if (!isConfigureLines)
            {
                HideSurfingAnimation();
            }
        }

        protected override void OnStop()
        {
            _reelEngine.ReelAccelerated -= HideOnReelAccelerated;
            _betManager.LinesChanged -= LinesChanged;
            _stateMachine.EndFreeSpinToIdle.Triggered -= HideOnFreespinEnded;

            _stateMachine.MakeRequest.Exited -= BlockBottomPanel;
        }

        /// <summary>
        /// Declared async void, so the state machine's Entered event does not wait for the surfers
        /// to finish.
        /// </summary>
        private async void ShowSurfingAnimation()
        {
            var wildsStack = FindWildsStackReels(_stateMachine.MakeRequest.CurrentResponse.ViewReels);

            // With no stacked reels it returns before enabling the panel; in that case
            // BlockBottomPanel never disabled it.
            if (!wildsStack.Any())
            {
                return;
            }

            foreach (var reel in wildsStack)
            {
                // The wave moves to one draw order below the current surfer, into the gap left by
                // CorrectSerferObjectsDrawOrder. It is shown only while that surfer's show state
                // runs, and the reels play strictly one after another.
                _waveObject.DrawOrder = _serferObjects[reel].DrawOrder - 1;
                PostEventToFeatureObject(_waveObject, ShowState);
                await PostEventToFeatureObjectAsync(_serferObjects[reel], ShowState);
                PostEventToFeatureObject(_waveObject, DefaultState);
            }

            UnBlockBottomPanel();

        }

        public void HideSurfingAnimation()
        {
            ShowSerferLongIcon();
            foreach (var featureObject in _serferObjects)
            {
                PostEventToFeatureObject(featureObject, DefaultState);
            }
        }

        private void BlockBottomPanel()
        {
            var wildsStack = _stateMachine.MakeRequest.CurrentResponse.ViewReels;

            var wildStackIndexes = FindWildsStackReels(wildsStack);

            if (wildStackIndexes.Any())
            {
                _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            }
        }

        private void UnBlockBottomPanel()
        {
            _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
        }

        public IList<int> FindWildsStackReels(IEnumerable<List<int>> viewReels)
        {
            // Returns the indexes of reels whose every row is the long wild: reels [5,5,5],
            // [1,5,5], [5,5,5] with long wild 5 give [0, 2]. An empty reel also counts, because
            // All is true on an empty sequence.
            return viewReels.Select((r, index) => r.All(i => i == _longWildIconIndex) ? index : -1).Where(i => i >= 0).ToList();
        }

        private static Task PostEventToFeatureObjectAsync(SceneObject featureObject, string state)
        {
            return featureObject.PostStateMachineEventAsync(state);
        }

        private static void PostEventToFeatureObject(SceneObject featureObject, string state)
        {
            featureObject.PostStateMachineEvent(state);
        }

        // Calc common duration for surf animation event
        public float GetSlotAnimationuDration(IEnumerable<int> animatedReels)
        {
            // Sums the show-state durations because ShowSurfingAnimation plays the listed reels
            // one at a time.
            return animatedReels.Select(rIndex => _serferObjects[rIndex].FindStateDuration(ShowState)).Sum();
        }

        private void HideOnReelAccelerated(int obj)
        {
            // Only an event carrying 0 triggers the hide; other values are ignored.
            if (obj == 0)
            {
                HideSurfingAnimation();
            }
        }

        private void HideOnFreespinEnded(Event obj)
        {
            HideSurfingAnimation();
        }

        private void ShowSerferLongIcon()
        {
            // Scans every entity that has a reel index component and rewrites the drawable index
            // of matching long wild entities whose final enumeration Y is 0 or more.
            var reelIndexComponent = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var reelIndexFilter = _reelEngine.EntitiesEngine.GetFilterByIndex(reelIndexComponent);
            var entitiesHolder = _reelEngine.EntitiesEngine.GetEntities(reelIndexFilter);
            var entities = entitiesHolder.Array;

            var drawableIndexComponent = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            foreach (var entity in entities)
            {
                var drawableIndex = entity.Get<int>(drawableIndexComponent);

                var finalEnumerationIndex = entity.Get<Vector2D>(_reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.FinalEnumerationIndex));
                // Matches drawable indexes above LongIconsOffset whose integer division by 100
                // equals the long wild id: with long wild 12, index 1203 passes because 1203 / 100
                // is 12.
                if (finalEnumerationIndex.Y >= 0 && drawableIndex > LongIconsOffset && drawableIndex/100 == _longWildIconIndex)
                {
                    // Keeps the last two digits and moves the index into the 1400 range, so 1203
                    // becomes 1403.
                    entity.Set(drawableIndexComponent, 1400 + drawableIndex%100);
                }
            }
        }
    }
}
