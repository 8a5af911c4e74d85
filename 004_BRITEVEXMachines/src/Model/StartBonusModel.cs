/*
 * Starts bonus features and handles recovery of an interrupted bonus. StartBonus starts the
 * managed feature and copies its id and the restore flag into the preloader context. It then
 * raises a bubbling BonusGameStartEvent and clears the flag. On bonus recovery, either a popup or
 * a default answer decides whether to restart the bonus in restore mode, ignore it, or stay put.
 * IsRestore is shared state: the recovery path or OnMakeRequestToBonusTriggered sets it, and the
 * next StartBonus uses it once.
 */
using System;
using Evtero;
using BRITEVEX.Machines.Controllers.SlotEngineEvents;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Exceptions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.States;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Requests;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Utils;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.SlotEventDispatcher.Interfaces;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.Model
{
    internal class StartBonusModel
    {
        /// <summary>
        /// Name given to the placeholder feature that OnMakeRequestToBonusTriggered adds.
        /// </summary>
        private const string BonusRestore = "BonusRestore";
        public delegate void DispatchBubblingEventDelegate(global::Core.Controllers.Infra.Events.IEvent e);
        public delegate Task<OperationResult<BonusRestorePopupResult>> CreateAndShowPopupDelegate();
        protected readonly IManageableFeature ManageableBonus;
        protected readonly Action ResumeStateMachine;
        protected readonly CreateAndShowPopupDelegate CreateAndShowPopup; 
        protected readonly DispatchBubblingEventDelegate DispatchBubblingEvent;
        /// <summary>
        /// Set by recovery or a bonus request, read and then reset by StartBonus, so only one start
        /// counts as a restore.
        /// </summary>
        protected bool IsRestore;
        readonly int _gameId;
        readonly IGameApi _gameApi;
        readonly IExecutionStrategies _executionStrategies;

        readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        readonly bool _bonusRestoreWithPopup;
        readonly BonusPreloaderContext _preloaderContext;
        readonly IViewContext _viewContext;

        public StartBonusModel(IViewContext viewContext, IManageableFeature manageableBonus, bool bonusRestoreWithPopup, DispatchBubblingEventDelegate dispatchBubblingEvent, Action resumeStateMachine, CreateAndShowPopupDelegate createAndShowPopup, int gameId, IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, BonusPreloaderContext preloaderContext)
        {
            _viewContext = viewContext;
            ManageableBonus = manageableBonus;
            _bonusRestoreWithPopup = bonusRestoreWithPopup;
            DispatchBubblingEvent = dispatchBubblingEvent;
            ResumeStateMachine = resumeStateMachine;
            CreateAndShowPopup = createAndShowPopup;
            _gameId = gameId;
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _preloaderContext = preloaderContext;
            IsRestore = false;
        }

        public virtual void StartBonus()
        {
            ManageableBonus.Start();
            // Read after Start, so it holds the id of the feature that was just started.
            _preloaderContext.BonusId = ManageableBonus.CurrentlyRunningFeature.Id;

            _preloaderContext.IsRestore = IsRestore;
            DispatchBubblingEvent(new BonusGameStartEvent(_preloaderContext, true));
            // Cleared after the dispatch, so a later ordinary bonus is not marked as a restore.
            IsRestore = false;
        }

        public void HandleBonusRecoveryEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            OnBonusRecovery(current);
        }


        protected virtual async void OnBonusRecovery(SpinResponseEx response)
        {
            BonusRestorePopupResult result;
            if (_bonusRestoreWithPopup)
            {
                var popupResult = await CreateAndShowPopup();
                // A cancelled popup is treated as InterruptedExternally, which leaves the state
                // machine paused.
                result = popupResult.IsCancelled ? BonusRestorePopupResult.InterruptedExternally : popupResult.Result;
            }
            else
            {
                // Without a popup, recovery always restarts the bonus.
                result = BonusRestorePopupResult.StartBonus;
            }
            
            ProcessBonusRestoreStatus(result, response);
        }

        protected virtual void ProcessBonusRestoreStatus(BonusRestorePopupResult popupResult, SpinResponseEx response)
        {
            switch (popupResult)
            {
                case BonusRestorePopupResult.StartBonus:
                    // Only sets the flag; the bonus itself starts when the resumed state machine
                    // calls StartBonus.
                    IsRestore = true;
                    break;
                case BonusRestorePopupResult.IgnoreBonus:
                    // The returned task is not awaited, so the state machine resumes without
                    // waiting for the server call.
                    IgnoreBonus();
                    break;
                case BonusRestorePopupResult.InterruptedExternally:
                // Interrupted and unknown results return before ResumeStateMachine, leaving the
                // flow paused.
                default:
                    return;
            }
            ResumeStateMachine();
        }
        /// <summary>
        /// Sets bonus in restore mode. If there is no next feature, adds a feature with Id 0.
        /// </summary>
        public void OnMakeRequestToBonusTriggered(Evtero.Events.Event e)
        {
            IsRestore = true;
            if (!ManageableBonus.HasNextFeature)
            {
                ManageableBonus.AddFeature(0, BonusRestore);
            }
        }

        public Task IgnoreBonus()
        {
            // The queued feature is skipped locally only if one exists; the server call is made
            // either way.
            if (ManageableBonus.HasNextFeature)
            {
                ManageableBonus.Skip();
            }

            // The request is wrapped by the two strategies in the order of the With calls, and
            // each is given CancelledResult as its fallback value.
            return Exec.AsyncBlock(() => _gameApi.IgnoreBonus(_gameId).AsMachinesRequestResult())
                .With(v => _machinesExecutionStrategies.ShowErrorOnMultisessionResponseException(v, _viewContext, MachinesRequestResult<BRITEVEX.GameNRE.Model.NreBonusGameResponse>.CancelledResult, System.Threading.CancellationToken.None))
                .With(v => _executionStrategies.IgnoreException<Exception, MachinesRequestResult<BRITEVEX.GameNRE.Model.NreBonusGameResponse>>(v, MachinesRequestResult<BRITEVEX.GameNRE.Model.NreBonusGameResponse>.CancelledResult))
                .Build();
        }
    }
}
