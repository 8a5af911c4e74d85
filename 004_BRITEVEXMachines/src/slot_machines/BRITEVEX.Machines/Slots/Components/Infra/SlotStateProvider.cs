/*
 * Translates transitions of a GameStateMachine into a SlotState value and into start and stop
 * events for free spins, gift free spins, respins and autospins. The constructor subscribes to the
 * entering, entered and exited events of individual machine states; each handler either calls
 * SetState with a target state, updates the respin flag from the response, or handles the end of
 * free spins. SetState compares the old and new state with flag tests and raises start events,
 * then stop events, then StateChanged, which is also where the stored state is updated. Autospins
 * are tracked separately through the IsAutospins setter.
 */
using System;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class SlotStateProvider : Interfaces.IAutoSpinGetStatus
    {
        private readonly GameStateMachine<SpinResponseEx> _stateMachine;
        private SlotState _state;
        private bool _isAutospins;
        private bool _isRespins;

        /// <summary>
        /// Every event starts with an empty delegate, so raising it needs no null check when there
        /// are no subscribers. StateChanged passes the new state first, then the previous one, then
        /// the response.
        /// </summary>
        public event Action<SlotState, SlotState, SpinResponseEx> StateChanged = delegate { };

        public event Action<SpinResponseEx> StartGeneralFreeSpins = delegate { };
        public event Action<SpinResponseEx> StartFreeSpins = delegate { };
        public event Action<SpinResponseEx> StartGiftFreeSpins = delegate { };
        public event Action<SpinResponseEx> BeforeStopFreeSpins = delegate { };
        public event Action<SpinResponseEx> StopGeneralFreeSpins = delegate { };
        public event Action<SpinResponseEx> StopFreeSpins = delegate { };
        public event Action<SpinResponseEx> StopGiftFreeSpins = delegate { };

        public event Action<SpinResponseEx> StartGeneralRespin = delegate { };
        public event Action<SpinResponseEx> StopGeneralRespin = delegate { };

        public event Action StartAutospins = delegate { };
        public event Action StopAutospins = delegate { };

        public SlotState State { get { return _state; } }
        public bool IsFreespins { get { return IsFreeSpinState(_state); } }
        public bool IsRegularFreespins { get { return IsRegularFreeSpins(_state); } }
        public bool IsGiftFreeSpins { get { return IsGiftFreeSpinsState(_state); } }
        public bool IsRegularRespin { get { return (_state & SlotState.RegularRespin) == SlotState.RegularRespin; } }
        public bool IsFreespinRespin { get { return (_state & SlotState.FreespinRespin) == SlotState.FreespinRespin; } }
        /// <summary>
        /// IsAnyRespin reads the state flags, while IsRespins comes from the response's RespinCount
        /// in SetRespins, and the two are kept separately.
        /// </summary>
        public bool IsAnyRespin { get { return IsRegularRespin || IsFreespinRespin; } }
        public bool IsRespins { get { return _isRespins; } }

        public bool IsAutospins
        {
            get { return _isAutospins; }
            set
            {
                // Setting the same value again raises nothing; only a real change fires
                // StartAutospins for true or StopAutospins for false.
                if (_isAutospins == value)
                    return;

                _isAutospins = value;
                if (value)
                {
                    StartAutospins();
                    return;
                }

                StopAutospins();
            }
        }

        public SlotStateProvider(GameStateMachine<SpinResponseEx> stateMachine)
        {
            _stateMachine = stateMachine;
            _state = SlotState.Unknown;

            stateMachine.Idle.ParamedEntering += (c, p) => SetState(c, SlotState.Regular);
            stateMachine.BeginFreeSpins.ParamedExited += (c, p) => SetState(c, SlotState.RegularFreespins);
            stateMachine.FreeSpinRecovery.ParamedEntered += (c, p) => SetState(c, SlotState.RegularFreespins);
            stateMachine.FreeSpin.ParamedEntered += (c, p) => SetState(c, SlotState.RegularFreespins);
            stateMachine.GiftSpinRecovery.ParamedEntered += (c, p) => SetState(c, SlotState.GiftFreespins);
            stateMachine.BeginGiftSpins.ParamedExited += (c, p) => SetState(c, SlotState.GiftFreespins);
            stateMachine.GiftSpin.ParamedEntered += (c, p) => SetState(c, SlotState.GiftFreespins);

            stateMachine.Stop.ParamedEntered += (c, p) => SetRespins(c);

            stateMachine.EndOfFreeSpins.ParamedEntered += (c, p) => BeforeStopFreeSpins(c);
            // Leaving the end-of-free-spins state moves to Regular directly through OnStateChanged
            // rather than SetState, so a later SetState(Regular), such as from Idle entering, sees
            // no change and raises no stop events a second time. From RegularFreespins: entering
            // raises BeforeStopFreeSpins, and exiting raises StopFreeSpins, StopGeneralFreeSpins
            // and StateChanged(Regular, RegularFreespins).
            stateMachine.EndOfFreeSpins.ParamedExited += (c, p) =>
            {
                StopFreeSpins(c);
                if (IsRegularFreeSpins(_state))
                    StopGeneralFreeSpins(c);
                OnStateChanged(SlotState.Regular, _state, c);
            };
        }

        private void SetState(SpinResponseEx response, SlotState value)
        {
            // Equal states return early, so repeated entered events for the same target raise
            // nothing.
            if (_state == value)
                return;

            var previousValue = _state;

            // Start events are raised while _state still holds the previous value, so handlers
            // that read State see the old state until StateChanged.
            if (IsRegularFreeSpins(value) && !IsRegularFreeSpins(previousValue))
                StartGeneralFreeSpins(response);
            else if (IsGiftFreeSpinsState(value) && !IsGiftFreeSpinsState(previousValue))
                StartGiftFreeSpins(response);

            if (IsFreeSpinState(value) && !IsFreeSpinState(previousValue))
                StartFreeSpins(response);

            // Leaving free spins through SetState raises BeforeStopFreeSpins and StopFreeSpins
            // together, then the specific gift or general stop below.
            if (!IsFreeSpinState(value) && IsFreeSpinState(previousValue))
            {
                BeforeStopFreeSpins(response);
                StopFreeSpins(response);
            }

            if (!IsGiftFreeSpinsState(value) && IsGiftFreeSpinsState(previousValue))
                StopGiftFreeSpins(response);
            else if (!IsRegularFreeSpins(value) && IsRegularFreeSpins(previousValue))
                StopGeneralFreeSpins(response);

            OnStateChanged(value, previousValue, response);
        }

        private void SetRespins(SpinResponseEx response)
        {
            // A null response counts as no respins. For example, RespinCount 2 while the flag is
            // false raises StartGeneralRespin, and a later stop with 0 raises StopGeneralRespin.
            var isRespins = response != null && response.RespinCount > 0;
            if (isRespins == _isRespins)
                return;

            _isRespins = isRespins;
            if (isRespins)
                StartGeneralRespin(response);
            else
                StopGeneralRespin(response);
        }

        private void OnStateChanged(SlotState value, SlotState previous, SpinResponseEx response)
        {
            _state = value;
            StateChanged(_state, previous, response);
        }

        private bool IsRegularFreeSpins(SlotState state)
        {
            // This is a flag test rather than equality, so a state that combines RegularFreespins
            // with other bits still counts.
            return (state & SlotState.RegularFreespins) == SlotState.RegularFreespins;
        }

        private bool IsGiftFreeSpinsState(SlotState state)
        {
            return (state & SlotState.GiftFreespins) == SlotState.GiftFreespins;
        }

        private bool IsFreeSpinState(SlotState state)
        {
            return IsRegularFreeSpins(state) || IsGiftFreeSpinsState(state);
        }
    }
}
