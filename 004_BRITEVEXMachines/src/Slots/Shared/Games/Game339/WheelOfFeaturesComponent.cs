/*
 * Drives the feature wheel animation in step with the spin state machine. Entering MakeRequest
 * subscribes to the wheel's animation states and starts one of its two halves spinning. Each
 * finished start or loop state refreshes the cells of one half and posts the next loop,
 * alternating between loop_0 and loop_1. Entering Stop records the surprise type from the spin
 * response, and the next finished loop posts the matching stop state and puts that surprise on the
 * win cell of its half, while entering ImmediatelyStop jumps to fast_stop unless a normal stop is
 * already running. Finishing any stop state plays the lose sound for outcomes below brilliant,
 * removes the animation handlers and re-randomizes cells.
 */
using System;
using System.Linq;
using Autofac;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine.BaseGame.Components;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class WheelOfFeaturesComponent : SlotComponentBase
    {
        /// <summary>
        /// Pool of feature states a plain cell may show outside free spins. SetItemsArray draws
        /// from its indices 0 to 10.
        /// </summary>
        private int[] _states = { 4, 5, 6, 4, 5, 6, 4, 5, 6, 4, 5, 6 };

        /// <summary>
        /// Means no spin has stopped yet, so the first MakeRequest starts with start_0, the same as
        /// after a stop on half 1.
        /// </summary>
        private const int InitialState = -1;

        private const int StopState0 = 0;
        private const int StopState1 = 1;

        /// <summary>
        /// These cells carry the real outcome for each half. Random filling skips them, so a posted
        /// surprise stays in place.
        /// </summary>
        private const int SecondWinItemIndex = 8;
        private const int FirstWinItemIndex = 2;

        /// <summary>
        /// Cell state for an empty sector. The other cell states are numbers posted as strings.
        /// </summary>
        private const string WheelState_NoFeature = "0";
        private const string WheelState_Start0 = "start_0";
        private const string WheelState_Start1 = "start_1";
        private const string WheelState_Loop0 = "loop_0";
        private const string WheelState_Loop1 = "loop_1";
        private const string WheelState_Stop0 = "stop_0";
        private const string WheelState_Stop1 = "stop_1";
        private const string WheelState_Start = "start";
        private const string WheelState_Stop = "stop";
        private const string WheelState_FastStop = "fast_stop";

        private const string State_On = "on";
        private const string State_Off = "off";

        /// <summary>
        /// Records the half the wheel last stopped on: StopState0, StopState1 or InitialState.
        /// MakeRequestOnEntering uses it to choose start_1 or start_0.
        /// </summary>
        private int _stopState;
        /// <summary>
        /// Set on entering Stop and read by the loop handlers to end looping. MakeRequestOnEntering
        /// clears both flags.
        /// </summary>
        private bool _stopStarted;
        private bool _fastStopStarted;

        private SceneObject _itemsAnim;
        private SceneObject _animBg;
        private SceneObject _animWater;

        private SceneObject[] _items;

        private int _surpriseType;

        private Random _random;

        private int _freeSpinModeId;

        /// <summary>
        /// Set once a normal stop animation has been posted, so a later ImmediatelyStop cannot
        /// switch the wheel into fast_stop. Entering Stop clears it.
        /// </summary>
        private bool _blockFastStop;

        private SceneObject _looseStopSound;
        /// <summary>
        /// Limits the lose sound to one play per Stop entry.
        /// </summary>
        private bool _looseStopSoundPlayed;

        private double _winAmount;


        protected override void OnInitialize()
        {
            _random = new Random();

            _itemsAnim = GameEnvironment.RootScene.FindById<SceneObject>("items_anim");
            _animBg = GameEnvironment.RootScene.FindById<SceneObject>("anim_bg");
            _animWater = GameEnvironment.RootScene.FindById<SceneObject>("anim_water");
            // Cells are collected by the item_{0} pattern, and their count sets the two halves
            // used by the random fillers.
            _items = _itemsAnim.GetAllChildByPattern<SceneObject>("item_{0}").ToArray();
           
            _looseStopSound = GameEnvironment.RootScene.FindById<SceneObject>("sound_lose");

            _stopState = InitialState;
        }
        #region Overrides of SimpleGameComponent

        protected override void OnStart()
        {
            // These handlers are attached here and detached in OnStop. The animation-state
            // handlers are attached separately on each request.
            StateMachine.Stop.ParamedEntering += StopOnParamedEntering;
            StateMachine.ImmediatelyStop.ParamedEntering += ImmediatelyStopParamedEntering;
            StateMachine.MakeRequest.Entering += MakeRequestOnEntering;

            // Initial values come from the start-game response, so the first random filling can
            // use the current free-spins mode.
            _freeSpinModeId = StartGameResponse.FreeSpinModeId;
            _winAmount = StartGameResponse.WinAmount;

            // Every cell starts empty before both halves get random content.
            foreach (var wheelCell in _items)
                wheelCell.PostStateMachineEvent(WheelState_NoFeature);


            SetFirstPartOfArrayWithRandomItems();
            SetSecondPartOfArrayWithRandomItems();
        }

        #endregion

        #region Overrides of SimpleGameComponent

        protected override void OnStop()
        {
            StateMachine.Stop.ParamedEntering -= StopOnParamedEntering;
            StateMachine.ImmediatelyStop.ParamedEntering -= ImmediatelyStopParamedEntering;
            StateMachine.MakeRequest.Entering -= MakeRequestOnEntering;
        }

        #endregion

        #region AnimationSubscription

        /// <summary>
        /// A missing state is skipped. This runs in MakeRequestOnEntering, and a finished stop
        /// state removes the handlers again, so each spin pairs one subscription with one removal.
        /// </summary>
        private void SubscribeOnStateEvents()
        {
            State state = null;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Start0));
            if (state != null)
                state.EnterAction.Done += OnStart0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Start1));
            if (state != null)
                state.EnterAction.Done += OnStart1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Loop0));
            if (state != null)
                state.EnterAction.Done += OnLoop0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Loop1));
            if (state != null)
                state.EnterAction.Done += OnLoop1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Stop0));
            if (state != null)
                state.EnterAction.Done += OnStop0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Stop1));
            if (state != null)
                state.EnterAction.Done += OnStop1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_FastStop));
            if (state != null)
                state.EnterAction.Done += OnFastStopStateDone;
        }

        /// <summary>
        /// Mirrors SubscribeOnStateEvents state by state.
        /// </summary>
        private void UnsubscribeOnStateEvents()
        {
            State state = null;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Start0));
            if (state != null)
                state.EnterAction.Done -= OnStart0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Start1));
            if (state != null)
                state.EnterAction.Done -= OnStart1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Loop0));
            if (state != null)
                state.EnterAction.Done -= OnLoop0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Loop1));
            if (state != null)
                state.EnterAction.Done -= OnLoop1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Stop0));
            if (state != null)
                state.EnterAction.Done -= OnStop0StateDone;

            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_Stop1));
            if (state != null)
                state.EnterAction.Done -= OnStop1StateDone;


            state = _itemsAnim.StateMachine.FindStateById<State>(FastString.Make(WheelState_FastStop));
            if (state != null)
                state.EnterAction.Done -= OnFastStopStateDone;
        }

        #endregion

        #region GameStates' Action handlers

        private void StopOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            _looseStopSoundPlayed = false;
            _blockFastStop = false;
            _winAmount = current.WinAmount;
            _freeSpinModeId = current.FreeSpinModeId;

            if (!_stopStarted || !_fastStopStarted)
            {
                // A surprise is kept only with a win above zero, except the brilliant type, which
                // is kept even without a win. Anything else becomes SurpriseTypeNothing. For
                // example, a multiplier surprise with WinAmount 0 shows nothing.
                if ((current.SurpriseType != RiverCommon.SurpriseTypeNothing && _winAmount > 0.0) || current.SurpriseType == RiverCommon.SurpriseTypeBrilliant)
                    _surpriseType = current.SurpriseType;
                else
                    _surpriseType = RiverCommon.SurpriseTypeNothing;

                _stopStarted = true;
            }
        }

        private void ImmediatelyStopParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // Does nothing once OnLoop0StateDone or OnLoop1StateDone has posted a normal stop.
            if (_blockFastStop)
                return;

            // A fast stop always lands on half 0. The surprise goes on cell 2, and _stopState
            // records StopState0 for the next start.
            _items[FirstWinItemIndex].PostStateMachineEvent(_surpriseType.ToString());
            _freeSpinModeId = current.FreeSpinModeId;
            _fastStopStarted = true;
            _stopState = StopState0;
            _itemsAnim.PostStateMachineEvent(WheelState_FastStop);
            _animBg.PostStateMachineEvent(WheelState_FastStop);
            _animWater.PostStateMachineEvent(WheelState_FastStop);
        }

        #endregion


        #region WheelState reactions

        /// <summary>
        /// Each start or loop handler refreshes one half and, while no stop is requested, posts the
        /// next loop state. start_0 leads into loop_0 and start_1 leads into loop_1.
        /// </summary>
        private void OnStart0StateDone()
        {

            SetSecondPartOfArrayWithRandomItems();

            if (!_stopStarted && !_fastStopStarted)
                _itemsAnim.PostStateMachineEvent(WheelState_Loop0);
        }

        private void OnStart1StateDone()
        {
            SetFirstPartOfArrayWithRandomItems();

            if (!_stopStarted && !_fastStopStarted)
                _itemsAnim.PostStateMachineEvent(WheelState_Loop1);
        }

        /// <summary>
        /// The loops alternate: loop_0 posts loop_1 and loop_1 posts loop_0 until a stop flag is
        /// set.
        /// </summary>
        private void OnLoop0StateDone()
        {
            SetFirstPartOfArrayWithRandomItems();

            if (!_stopStarted && !_fastStopStarted)
                _itemsAnim.PostStateMachineEvent(WheelState_Loop1);

            // Once Stop has been entered, the wheel stops on half 0 at the end of loop_0. The
            // surprise goes to cell 2, the background and water play their stop, and fast stop is
            // blocked.
            if (_stopStarted)
            {
                _items[FirstWinItemIndex].PostStateMachineEvent(_surpriseType.ToString());

                _stopState = StopState0;
                _itemsAnim.PostStateMachineEvent(WheelState_Stop0);
                _animBg.PostStateMachineEvent(WheelState_Stop);
                _animWater.PostStateMachineEvent(WheelState_Stop);
                _blockFastStop = true;
            }
        }

        private void OnLoop1StateDone()
        {
            SetSecondPartOfArrayWithRandomItems();

            if (!_stopStarted && !_fastStopStarted)
                _itemsAnim.PostStateMachineEvent(WheelState_Loop0);

            // Does the same for half 1, using cell 8 and stop_1.
            if (_stopStarted)
            {
                _items[SecondWinItemIndex].PostStateMachineEvent(_surpriseType.ToString());

                _stopState = StopState1;
                _itemsAnim.PostStateMachineEvent(WheelState_Stop1);
                _animBg.PostStateMachineEvent(WheelState_Stop);
                _animWater.PostStateMachineEvent(WheelState_Stop);
                _blockFastStop = true;
            }
        }

        private void OnStop0StateDone()
        {
            // Surprise values numerically below SurpriseTypeBrilliant play the lose sound.
            if (_surpriseType < RiverCommon.SurpriseTypeBrilliant)
                PlayLooseStopSound();            
            
            // Unsubscribing ends this spin's handler chain, and the next MakeRequest subscribes
            // again.
            UnsubscribeOnStateEvents();
            SetSecondPartOfArrayWithRandomItems();
        }

        private void OnStop1StateDone()
        {
            if (_surpriseType < RiverCommon.SurpriseTypeBrilliant)
                PlayLooseStopSound();

            UnsubscribeOnStateEvents();
            SetFirstPartOfArrayWithRandomItems();
        }

        private void OnFastStopStateDone()
        {
            if (_surpriseType < RiverCommon.SurpriseTypeBrilliant)
                PlayLooseStopSound();

            UnsubscribeOnStateEvents();
            _stopState = StopState0;
            SetSecondPartOfArrayWithRandomItems();
        }

        private void MakeRequestOnEntering()
        {
            // Both flags are reset before the start, because the loop handlers would otherwise
            // stop the wheel at once.
            _fastStopStarted = _stopStarted = false;

            SubscribeOnStateEvents();

            // The wheel starts on the half opposite to the last stop. After half 0 it starts with
            // start_1, and after half 1 or on the first spin it starts with start_0.
            if (_stopState == StopState0)
                _itemsAnim.PostStateMachineEvent(WheelState_Start1);

            if (_stopState == StopState1 || _stopState == InitialState)
                _itemsAnim.PostStateMachineEvent(WheelState_Start0);

            _animBg.PostStateMachineEvent(WheelState_Start);
            _animWater.PostStateMachineEvent(WheelState_Start);
        }
        #endregion


        #region Item array utils

        private void SetFirstPartOfArrayWithRandomItems()
        {
            // With 12 cells the first half covers indices 0 to 5.
            var length = _items.Count() / 2;
            SetItemsArray(0, length);
        }

        private void SetSecondPartOfArrayWithRandomItems()
        {
            // The second argument is used as the loop end, so with 12 cells this covers indices 6
            // to 11.
            var start = _items.Count() / 2;
            var length = _items.Count();

            SetItemsArray(start, length);
        }

        private void UpdateSurpriseTimeFromFreeSpinModeId()
        {
            // Free-spin modes 1 to 3 override the surprise type. Any other id leaves it unchanged.
            switch (_freeSpinModeId)
            {
                case 1: _surpriseType = RiverCommon.SurpriseTypeBrilliant; break;
                case 2: _surpriseType = RiverCommon.SurpriseTypeRandomWild; break;
                case 3: _surpriseType = RiverCommon.SurpriseTypeMultiplier; break;
            }
        }

        private void SetItemsArray(int start, int length)
        {
            // Random.Next excludes its upper bound, so randomState below ranges from 0 to 10.
            var statesLength = _states.Length - 1;
            // This runs on every refill, so in free spins the surprise type follows the mode id
            // even before Stop sets it.
            UpdateSurpriseTimeFromFreeSpinModeId();

            for (int a = start; a < length; a++)
            {
                // The two win cells are never randomized. They keep whatever surprise or empty
                // state was last posted to them.
                if (a == FirstWinItemIndex)
                    continue;

                if (a == SecondWinItemIndex)
                    continue;

                int randomState = _random.Next(0, statesLength);

                string state = WheelState_NoFeature;

                // About one cell in five gets a feature. Outside free spins it is 4, 5 or 6 from
                // _states, and in free spins it repeats the current surprise type.
                if (_random.Next(0, 5) == 0)
                {
                    if (_freeSpinModeId < 1)
                        state = string.Format("{0}", _states[randomState]);
                    else
                        state = string.Format("{0}", _surpriseType);
                }

                _items[a].PostStateMachineEvent(state);
            }
        }

        /// <summary>
        /// Shows the current surprise on both win cells at once. HideWheelPrizeSector returns both
        /// cells to empty.
        /// </summary>
        public void ShowWheelPrizeSector()
        {
            _items[FirstWinItemIndex].PostStateMachineEvent(_surpriseType.ToString());
            _items[SecondWinItemIndex].PostStateMachineEvent(_surpriseType.ToString());
        }

        public void HideWheelPrizeSector()
        {
            _items[FirstWinItemIndex].PostStateMachineEvent(WheelState_NoFeature);
            _items[SecondWinItemIndex].PostStateMachineEvent(WheelState_NoFeature);
        }

        #endregion

        private void PlayLooseStopSound()
        {
            // Returns when the scene has no lose sound, or when the sound has already played since
            // the last Stop entry.
            if (_looseStopSound == null || _looseStopSoundPlayed)
                return;

            _looseStopSoundPlayed = true;

            // Posting off and then on cycles the sound's state machine back into its on state.
            _looseStopSound.PostStateMachineEvent(State_Off);
            _looseStopSound.PostStateMachineEvent(State_On);
        }
    }
}
