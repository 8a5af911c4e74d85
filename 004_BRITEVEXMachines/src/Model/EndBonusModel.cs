/*
 * Drives the end of a bonus game back into the slot flow. Its collaborators are delegates and
 * services passed to the constructor. Process marks the managed bonus feature as finished.
 * UpdateAfterBonusGame merges the last bonus response's feature and free-spin data into the
 * current spin response and dispatches BonusGameEndedEvent, or goes back to the lobby if there is
 * no last response. ProcessFinish may show a mega win popup and a rate-us check, then dispatches
 * EndBonusPopupCompleteEvent. It resumes the state machine only when no further feature is queued.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite.Contracts;
using System;
using Core;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Controllers.SlotEngineEvents;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Components.DefaultBalanceSetter;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.Model
{
    internal class EndBonusModel
    {
        /// <summary>
        /// Awaited in ProcessFinish; its bool result is not used there.
        /// </summary>
        public delegate Task<bool> ShowRateUsCheckDelegate();
        readonly IManageableFeature _manageableBonus;
        readonly IFeatureManagersUpdater _featureManagersUpdater;
        readonly ShowRateUsCheckDelegate _showRateUsCheck;
        readonly Action _resumeStateMachine;
        readonly bool _suppressCommands;
        readonly Action<global::Core.Controllers.Infra.Events.IEvent> _slotEventDispatcher;
        readonly Action _backToLobby;
        readonly IModifyFreeSpinsDtoFactory _modifyFreeSpinsDtoFactory;
        readonly MegaWinPopupComponent _megaWinComponent;
        readonly bool _resetIsBonusOnExit;
        readonly bool _showMegaWinPopupAfterBonus;

        public EndBonusModel(
            IManageableFeature manageableBonus,
            IFeatureManagersUpdater featureManagersUpdater,
            IModifyFreeSpinsDtoFactory modifyFreeSpinsDtoFactory,
            Action<global::Core.Controllers.Infra.Events.IEvent> slotEventDispatcher,
            Action backToLobby,
            Action resumeStateMachine,
            ShowRateUsCheckDelegate showRateUsCheck,
            MegaWinPopupComponent megaWinComponent,
            bool suppressCommands,
            bool resetIsBonusOnExit,
            bool showMegaWinPopupAfterBonus)
        {
            _manageableBonus = manageableBonus;
            _featureManagersUpdater = featureManagersUpdater;
            _modifyFreeSpinsDtoFactory = modifyFreeSpinsDtoFactory;
            _slotEventDispatcher = slotEventDispatcher;
            _backToLobby = backToLobby;
            _resumeStateMachine = resumeStateMachine;
            _showRateUsCheck = showRateUsCheck;
            _megaWinComponent = megaWinComponent;
            _suppressCommands = suppressCommands;
            _resetIsBonusOnExit = resetIsBonusOnExit;
            _showMegaWinPopupAfterBonus = showMegaWinPopupAfterBonus;
        }

        public void Process()
        {
            _manageableBonus.Finish();
        }

        /// <summary>
        /// ProcessFinish is async void, so callers cannot await it. Completion is signalled only
        /// through the events it dispatches and through the state machine resuming.
        /// </summary>
        public async void ProcessFinish(BonusGameEndedEvent e, SpinResponseEx response)
        {
            // The mega win popup appears only when the bonus really closes the sequence: the next
            // spin is not free and no other feature is queued.
            if (_showMegaWinPopupAfterBonus && !response.Spin.NextSpinWillBeFreeSpin && !_manageableBonus.HasNextFeature)
            {
                await _megaWinComponent.ShowPopup(e.WinType, e.WinAmount, false, response.ShareTokens);
            }

            // The rate-us check runs only for COMMON win types, and never when commands are
            // suppressed.
            if (e.WinType == BRITEVEX.GameNRE.Model.TWinType.COMMON)
            {
                // A stop requested while the mega win popup was shown ends processing before the
                // rate-us check.
                if (e.StopToken.IsCancellationRequested)
                {
                    return;
                }

                if (!_suppressCommands)
                {
                    await _showRateUsCheck();
                }
            }
            // The token is checked again after the awaits, because either popup may have taken
            // time. A stop stops both the completion event and the resume.
            if (e.StopToken.IsCancellationRequested)
            {
                return;
            }

            NotifyEndBonusPopupShown();

            FinishBonus();
        }

        public void UpdateAfterBonusGame(BonusGameResultEvent bonusGameEndedEvent, SpinResponseEx current, SpinResponseEx previous)
        {
            var lastBonusResponse = bonusGameEndedEvent.LastBonusResponse;
            // With no last bonus response there is nothing to merge, so control goes back to the
            // lobby and no end event is dispatched.
            if (lastBonusResponse == null)
            {
                _backToLobby();
                return;
            }

            var responseModifier = new ModifyResponseDto
            {
                ResetIsBonusOnExit = _resetIsBonusOnExit,
            };


            // Feature data is merged only when both messages and states are present; the feature
            // managers are updated from the same messages.
            if (lastBonusResponse.FeatureMessages != null && lastBonusResponse.FeatureStates != null)
            {
                _featureManagersUpdater.UpdateByMessages(lastBonusResponse.FeatureMessages);
                responseModifier.ModifyFeatureData = new ModifyFeature(lastBonusResponse.FeatureMessages, lastBonusResponse.FeatureStates);
            }

            // Without a free-spins factory the modifier carries no free-spin data.
            if (_modifyFreeSpinsDtoFactory != null)
            {
                responseModifier.ModifyFreeSpinData = _modifyFreeSpinsDtoFactory.CreateModifyFreeSpinsDto(lastBonusResponse, current, previous);
            }

            // The current response is changed in place before dispatch, so listeners of
            // BonusGameEndedEvent see the merged data.
            current.Modify(responseModifier);

            _slotEventDispatcher(new SlotStateBaseEvent("BonusGameEndedEvent", current, previous, null));
        }

        protected virtual void FinishBonus()
        {
            // While another feature is queued, the state machine stays paused for that feature to
            // start.
            if (!_manageableBonus.HasNextFeature)
            {
                _resumeStateMachine();
            }
        }

        void NotifyEndBonusPopupShown()
        {
            _slotEventDispatcher(EndBonusPopupCompleteEvent.Default);
        }
    }
}
