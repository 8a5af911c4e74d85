/*
 * Drives the multiplier scene object's state machine from spin responses. On start it subscribes
 * to game init, regular-spin and free-spin entry, and free-spin start and stop; these read the
 * current response with blinking on. Respin entry reads the previous response with blinking off.
 * Each response is reduced to a free-spin count, a collapsing flag, the active progressive's
 * progress and a max-reached flag. MultiplierStateMachine turns those into a named event posted to
 * the multiplier object.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game292
{
    internal class JosephineMultiplierComponent : SlotComponentBase
    {
        /// <summary>
        /// Found by a breadth-first search of the root scene for "multiplier".
        /// </summary>
        private SceneObject _multiplier;
        private MultiplierStateMachine _stateMachine;
        private FreeFallGameStateMachine<SpinResponseEx> _jsm;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _multiplier = GameEnvironment.RootScene.BFSearch<SceneObject>("multiplier");
            // Respin exists only on this type. If StateMachine is any other type, _jsm is null and
            // the Respin subscriptions fail.
            _jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.InitGame.Entered += CheckCurrentResponse;
            GameEnvironment.SlotState.StartFreeSpins += OnFreeSpinsStateChanged;
            GameEnvironment.SlotState.StopFreeSpins += OnFreeSpinsStateChanged;
            StateMachine.RegularSpin.Entered += CheckCurrentResponse;
            StateMachine.FreeSpin.Entered += CheckCurrentResponse;
            _jsm.Respin.Entered += CheckPrevoisResponse;
            _stateMachine = new MultiplierStateMachine(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.InitGame.Entered -= CheckCurrentResponse;
            GameEnvironment.SlotState.StartFreeSpins -= OnFreeSpinsStateChanged;
            GameEnvironment.SlotState.StopFreeSpins -= OnFreeSpinsStateChanged;
            StateMachine.RegularSpin.Entered -= CheckCurrentResponse;
            StateMachine.FreeSpin.Entered -= CheckCurrentResponse;
            _jsm.Respin.Entered -= CheckPrevoisResponse;
        }

        private void ReelsGameOnOnSlotStop<T>(T response, bool blink) where T : SpinResponseEx
        {
            if (response==null || response.ProgressiveStates == null)
            {
                return;
            }
            // First throws if no progressive state is active.
            NreProgressiveState pState = response.ProgressiveStates.First(p => p.isActive);
            // The maximum counts as reached only when progress equals the progressive size and
            // there are no checkpoints.
            bool maxValueReached = pState.currentProgress == pState.progressiveSize && pState.checkpoints == null;
            bool collapsing = response.IsCollapsing;
            // Progressive 1 with free spins pending is treated as not collapsing. In a free-spin
            // state this means FreeSpinsXN drops back to FreeSpinsX1 rather than advancing.
            if (pState.id == 1 && response.FreeSpins.Count > 0 && response.IsCollapsing)
            {
                collapsing = false;
            }
            _stateMachine.SetState(response.FreeSpins.Count, collapsing, pState.currentProgress, blink, maxValueReached);
        }

        private void OnFreeSpinsStateChanged(SpinResponseEx spinResponseEx)
        {
            CheckCurrentResponse();
        }
        
        private void CheckPrevoisResponse()
        {
            // Respin replays the previous response without blinking, so a collapsing result shows
            // the static template at the current progress.
            ReelsGameOnOnSlotStop(StateMachine.MakeRequest.PreviousResponse, false);
        }
        
        private void CheckCurrentResponse()
        {
            ReelsGameOnOnSlotStop(StateMachine.MakeRequest.CurrentResponse, true);
        }

        private ParamEvent<FastString> CreateEvent(string name)
        {
            var ev = new ParamEvent<FastString>(FastString.Make(name));
            return ev;
        }

        public void PostEvent(string name)
        {
            _multiplier.StateMachine.PostEvent(CreateEvent(name));
        }
    }

    internal class MultiplierStateMachine
    {
        /// <summary>
        /// Templates are filled with the progress value. Blink templates get progress - 1 unless
        /// the maximum is reached.
        /// </summary>
        private const string RegularBlinkTemplate = "blink_{0}";
        private const string RegularStaticTemplate = "to_{0}";
        private const string FreeSpinsBlinkTemplate = "fs_blink_{0}";
        private const string FreeSpinsStaticTemplate = "to_{0}_fs";
        private const string DefaultState = "default";
        private const string FreeSpinsState = "to_fs";

        private MultiplierStates _currentState;
        private readonly JosephineMultiplierComponent _multiplier;

        internal MultiplierStateMachine(JosephineMultiplierComponent multiplier)
        {
            _multiplier = multiplier;
            _currentState = MultiplierStates.Default;
        }

        /// <summary>
        /// In regular states, pending free spins take priority over collapsing. In free-spin
        /// states, collapsing takes priority over ending. For example, from Default, a collapsing
        /// response with progress 3 and blinking posts blink_2 and moves to XN. A later plain
        /// response posts to_3 and moves to X1, and a plain response in X1 posts nothing.
        /// </summary>
        internal void SetState(int freeSpinsCount, bool collapsing, int progress, bool blink, bool maxValueReached)
        {
            switch (_currentState)
            {
                case MultiplierStates.Default:
                case MultiplierStates.X1:
                case MultiplierStates.XN:
                    if (freeSpinsCount > 0)
                    {
                        GoToFreeSpins();
                    }
                    else if (collapsing)
                    {
                        GoToNextCollapsingState(MultiplierStates.XN, progress, blink, maxValueReached, RegularBlinkTemplate, RegularStaticTemplate);
                    }
                    else if (_currentState == MultiplierStates.XN)
                    {
                        GoToFirstState(MultiplierStates.X1, progress, RegularStaticTemplate);
                    }
                    break;
                case MultiplierStates.FreeSpins:
                case MultiplierStates.FreeSpinsX1:
                case MultiplierStates.FreeSpinsXN:
                    if (collapsing)
                    {
                        GoToNextCollapsingState(MultiplierStates.FreeSpinsXN, progress, blink, maxValueReached, FreeSpinsBlinkTemplate, FreeSpinsStaticTemplate);
                    }
                    else if (freeSpinsCount == 0)
                    {
                        GoToDefault();
                    }
                    else if (_currentState == MultiplierStates.FreeSpinsXN)
                    {
                        GoToFirstState(MultiplierStates.FreeSpinsX1, progress, FreeSpinsStaticTemplate);
                    }
                    break;
            }
        }

        private void GoToDefault()
        {
            _currentState = MultiplierStates.Default;
            _multiplier.PostEvent(DefaultState);
        }

        private void GoToFreeSpins()
        {
            _currentState = MultiplierStates.FreeSpins;
            _multiplier.PostEvent(FreeSpinsState);
        }

        private void GoToFirstState(MultiplierStates newState, int progress, string staticTemplate)
        {
            _currentState = newState;
            _multiplier.PostEvent(string.Format(staticTemplate, progress));
        }

        private void GoToNextCollapsingState(MultiplierStates newState, int progress, bool blink, bool maxValueReached, string blinkTemplate, string staticTemplate)
        {
            _currentState = newState;
            if (maxValueReached)
            {
                _multiplier.PostEvent(string.Format(blinkTemplate, progress));
            }
            else
            {
                // For example, progress 3 in free spins posts fs_blink_2 when blinking and to_3_fs
                // otherwise.
                _multiplier.PostEvent(blink ? string.Format(blinkTemplate, progress - 1) : string.Format(staticTemplate, progress));
            }
        }
    }
}
