/*
 * Decides from game-state transitions and three config flags whether the medals button is enabled,
 * and calls the supplied enable or disable callback. AddedHandlers stores the slot state and
 * response holder that the handlers read, and subscribes them; RemoveHandlers unsubscribes the
 * same set, so the two calls must be paired. No count is kept: each handler that acts sets the
 * button from the current flags and response, so the latest acting event wins. Make-request and
 * bonus start always disable the button.
 */
using System;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Slots.Components.Infra;


namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    public class MedalsButtonEnableDisableLogic {
        private readonly MedalsButtonRegistrarConfig _config;
        private readonly Action _enableFunc;
        private readonly Action _disableFunc;

        private SlotStateProvider _slotState;
        private IResponseHolder _responseHolder;

        public MedalsButtonEnableDisableLogic(MedalsButtonRegistrarConfig config, Action enableFunc, Action disableFunc) {
            _config = config;
            _enableFunc = enableFunc;
            _disableFunc = disableFunc;
        }

        public void AddedHandlers(GameEnvironment gameEnvironment) {
            _slotState = gameEnvironment.SlotState;
            _responseHolder = gameEnvironment.ResponseHolder;

            gameEnvironment.SlotState.StartAutospins += TryActionOnStartAutospin;
            gameEnvironment.SlotState.StopAutospins += TryActionOnStopAutospin;
            gameEnvironment.GameStateMachine.Stop.ParamedExited += TryActionOnStop;
            gameEnvironment.GameStateMachine.MakeRequest.Entering += TryActionOnMakeRequest;
            gameEnvironment.GameStateMachine.EndOfFreeSpins.ParamedExited += TryActionEndOfFreeSpins;
            // Free-spin recovery and a normal free-spin start share one handler, so a restored
            // session sets the button the same way as a fresh one.
            gameEnvironment.GameStateMachine.FreeSpinRecovery.Exited += TryActionBeginFreeSpins;
            gameEnvironment.GameStateMachine.BeginFreeSpins.Exited += TryActionBeginFreeSpins;
            gameEnvironment.GameStateMachine.Bonus.Entering += TryActionOnStartBonus;
            gameEnvironment.GameStateMachine.Bonus.ParamedExited += TryActionOnEndBonus;
        }

        public void RemoveHandlers(GameEnvironment gameEnvironment) {
            gameEnvironment.SlotState.StartAutospins -= TryActionOnStartAutospin;
            gameEnvironment.SlotState.StopAutospins -= TryActionOnStopAutospin;
            gameEnvironment.GameStateMachine.Stop.ParamedExited -= TryActionOnStop;
            gameEnvironment.GameStateMachine.MakeRequest.Entering -= TryActionOnMakeRequest;
            gameEnvironment.GameStateMachine.EndOfFreeSpins.ParamedExited -= TryActionEndOfFreeSpins;
            gameEnvironment.GameStateMachine.FreeSpinRecovery.Exited -= TryActionBeginFreeSpins;
            gameEnvironment.GameStateMachine.BeginFreeSpins.Exited -= TryActionBeginFreeSpins;
            gameEnvironment.GameStateMachine.Bonus.Entering -= TryActionOnStartBonus;
            gameEnvironment.GameStateMachine.Bonus.ParamedExited -= TryActionOnEndBonus;
        }

        /// <summary>
        /// Depends only on IsEnableOnAutospins, whatever the spin type.
        /// </summary>
        private void TryActionOnStartAutospin() {
            if (_config.IsEnableOnAutospins) {
                _enableFunc();
            }
            else {
                _disableFunc();
            }
        }

        /// <summary>
        /// Reads the held current response. &amp;&amp; binds tighter than ||, so either
        /// flag-and-spin-type pair enables. For example, IsEnableOnFreeSpins false with
        /// IsEnableOnRegularSpins true and a regular next spin still enables.
        /// </summary>
        private void TryActionOnStopAutospin() {
            //При завершении автоспинов необходимо проверять тип спина - если он бесплатный и бонусы за бесплатные допустимы,
            //то неважно, что отключены автоспины, все равно активируем кнопку бонусов
	        if (_config.IsEnableOnFreeSpins && _responseHolder.CurrentResponse.Spin.NextSpinWillBeFreeSpin ||
		        _config.IsEnableOnRegularSpins && _responseHolder.CurrentResponse.Spin.NextSpinWillBeRegular)
	        {
				_enableFunc();
	        }
            else {
                _disableFunc();
            }
        }

        private void TryActionOnStop(Machines.Networking.Model.SpinResponseEx current,
            Machines.Networking.Model.SpinResponseEx previous) {
            // For example, a free next spin that is also the first free spin gives false, so the
            // spin that starts free spins never counts as continuing ones here.
            bool currResponseIsNotFirstFS = current.Spin.NextSpinWillBeFreeSpin && !current.Spin.NextSpinWillBeFirstFreeSpin;

            // Eligible when free spins continue and are allowed, or when a regular round follows
            // that did not just end free spins and regular spins are allowed; anything else
            // disables.
            if (_config.IsEnableOnFreeSpins & currResponseIsNotFirstFS
	                //regular spin завершился или продолжается без автоспинов
	                || _config.IsEnableOnRegularSpins && current.Spin.NextSpinWillBeRegular && !current.Spin.WasFreeSpinsLastRound) {

				// Even when eligible, the button stays disabled while autospins run without the
				// autospin flag, and whenever the response is a bonus.
				if (_slotState.IsAutospins && !_config.IsEnableOnAutospins || current.IsBonus) {
                    _disableFunc();
                }
                else {
                    _enableFunc();
                }
            }
            else {
                _disableFunc();
            }
        }

        private void TryActionOnMakeRequest() {
            _disableFunc();
        }

        private void TryActionEndOfFreeSpins(Machines.Networking.Model.SpinResponseEx current,
            Machines.Networking.Model.SpinResponseEx previous) {
            // Autospins running with the autospin flag, or a regular next spin with the regular
            // flag, enable the button; otherwise it is disabled.
            if ((_config.IsEnableOnAutospins && _slotState.IsAutospins) || (_config.IsEnableOnRegularSpins && current.Spin.NextSpinWillBeRegular)) {
                _enableFunc();
            }
            else {
                _disableFunc();
            }
        }

        private void TryActionBeginFreeSpins() {
            if (_config.IsEnableOnFreeSpins) {
                _enableFunc();
            }
            else {
                _disableFunc();
            }
        }
        
        private void TryActionOnStartBonus() {
            _disableFunc();
        }

        private void TryActionOnEndBonus(Machines.Networking.Model.SpinResponseEx current,
            Machines.Networking.Model.SpinResponseEx previous) {
            // Enables unless free spins follow and are not allowed; in that case the disable from
            // bonus start is left in place.
            if (!current.Spin.NextSpinWillBeFreeSpin || _config.IsEnableOnFreeSpins) {
                _enableFunc();
            }
        }
    }
}
