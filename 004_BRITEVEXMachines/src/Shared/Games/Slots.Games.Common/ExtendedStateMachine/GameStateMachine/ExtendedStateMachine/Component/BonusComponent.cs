/*
 * Connects the slot state machine's bonus states to two models: StartBonusModel launches or
 * restores a bonus game, and EndBonusModel settles its result. OnInitialize builds both models and
 * hands them the bonus feature manager, the settings flags and callbacks into this component:
 * dispatching events, resuming the state machine, returning to the lobby, the restore popup and
 * the rate-us check. OnStart then attaches the state machine's Bonus, BonusRecovery and
 * MakeRequestToBonus hooks to them, and OnStop detaches them. HandleEvent routes bonus game
 * events: a start raises BonusStart, a result updates and processes the end model, and an end
 * finishes the bonus and starts the next queued bonus feature if one is waiting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Core.Controllers.Infra.Events;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.RateUs;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Composite.Contracts;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus;
using BRITEVEX.Machines.UI.Popups.BonusRestore;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component
{
    /// <summary>
    /// Also serves as IIgnoreBonusGame, but only forwards that call to the start model.
    /// </summary>
    class BonusComponent : SlotComponentBase, IIgnoreBonusGame
    {
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly IGameApi _gameApi;
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly IFeatureManagersUpdater _featureManagersUpdater;
        private readonly IPromotionEnabledProvider _promotionEnabledProvider;
        private readonly MachinePopupSharingSettings _machinePopupSharingSettings;
        private readonly CommandFactory _commandFactory;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly MegaWinPopupComponent _megaWinComponent;
        private readonly IManageableFeatureProvider _provider;

        /// <summary>
        /// Assigned only through SetModifyFreespinsDtoFactory. It is read when OnInitialize builds
        /// EndBonusModel, and again each time the restore popup is shown, where a null value throws
        /// NullReferenceException.
        /// </summary>
        private IModifyFreeSpinsDtoFactory _modifyFreeSpinsDtoFactory;
        private StartBonusModel _startBonusModel;
        private EndBonusModel _endBonusModel;
        /// <summary>
        /// Like _bonusRestoreWithPopup and _showMegaWinPopupAfterBonus, this bool is passed by
        /// value into a model in OnInitialize. Its setter must therefore run before initialization
        /// to affect the models; later calls only change the field.
        /// </summary>
        private bool _resetIsBonusOnExit;
        /// <summary>
        /// Bonus ids whose start bypasses the usual bubbling dispatch; see BonusDispatchEvent.
        /// Duplicate ids may be added and do not change the Contains check.
        /// </summary>
        private readonly List<int> _noPreloaderBonusGames = new List<int>();

        /// <summary>
        /// Fetched from the provider on every access, so a manager swapped in later through
        /// SetManager or ActivateFeature is seen here. The models, however, receive the instance
        /// that is current when OnInitialize runs.
        /// </summary>
        private IManageableFeature BonusFeature { get { return _provider.GetFeatureById(FeatureKey.BonusManagerId); } }
        private bool _bonusRestoreWithPopup = true;
        private bool _showMegaWinPopupAfterBonus = true;

        public BonusComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IGameApi gameApi, CommandFactory commandFactory,
            IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies,
            MegaWinPopupComponent megaWinComponent, MachinesEventAggregator eventAggregator, IManageableFeatureProvider manageableFeatureProvider,
            IFeatureManagersUpdater featureManagersUpdater, PromotionsRepositoryComponent promotionsRepositoryComponent,
            MachinePopupSharingSettings machinePopupSharingSettings)
        {
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameApi = gameApi;
            _commandFactory = commandFactory;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _megaWinComponent = megaWinComponent;

            _eventAggregator = eventAggregator;
            _featureManagersUpdater = featureManagersUpdater;
            _promotionEnabledProvider = promotionsRepositoryComponent;
            _machinePopupSharingSettings = machinePopupSharingSettings;
            _provider = manageableFeatureProvider;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // A fresh context with the default BonusId of -1 and IsRestore false.
            var bonusPreloaderContext = new BonusPreloaderContext(_promotionEnabledProvider, _machinePopupSharingSettings);
            // The delegates let the model call back into this component without depending on it.
            // This must run before OnStart, which subscribes the model's handlers.
            _startBonusModel = new StartBonusModel(
                ViewContext,
                BonusFeature,
                _bonusRestoreWithPopup,
                BonusDispatchEvent,
                ResumeStateMachine,
                CreateAndShowPopupInternal,
                GameId,
                _gameApi,
                _executionStrategies,
                _machinesExecutionStrategies,
                bonusPreloaderContext);
            _endBonusModel = new EndBonusModel(
                BonusFeature,
                _featureManagersUpdater,
                _modifyFreeSpinsDtoFactory,
                SlotEventDispatcher,
                BackToLobby,
                ResumeStateMachine,
                ShowRateUsCheck,
                _megaWinComponent,
                false,
                _resetIsBonusOnExit,
                _showMegaWinPopupAfterBonus);
        }

        /// <summary>
        /// Used by StartBonusModel as its dispatch callback. It decides per running feature whether
        /// the bonus event bubbles up or is replaced by a mini game start.
        /// </summary>
        private void BonusDispatchEvent(IEvent e)
        {
            // Requires CurrentlyRunningFeature to be non-null. With an EmptyFeatureManagers this
            // yields id 0, so 0 matches only if it was added to the list.
            if (_noPreloaderBonusGames.Contains(BonusFeature.CurrentlyRunningFeature.Id))
            {
                // In this branch e itself is not bubbled; only the StartMiniGameEvent carrying the
                // feature id reaches the slot dispatcher.
                GameEnvironment.SlotEventDispatcher.Dispatch(new StartMiniGameEvent(BonusFeature.CurrentlyRunningFeature.Id));
            }
            else
            {
                // ReSharper disable once RedundantBaseQualifier
                base.DispatchBubblingEvent(e);
            }
        }

        /// <summary>
        /// Must be called before OnInitialize for EndBonusModel to get the factory, and before any
        /// restore popup is shown.
        /// </summary>
        public void SetModifyFreespinsDtoFactory(IModifyFreeSpinsDtoFactory modifyFreeSpinsDtoFactory)
        {
            _modifyFreeSpinsDtoFactory = modifyFreeSpinsDtoFactory;
        }

        public void SetBonusRestoreWithPopup(bool value)
        {
            _bonusRestoreWithPopup = value;
        }

        /// <summary>
        /// Has an effect only when called before OnInitialize, since the value is copied into
        /// EndBonusModel there.
        /// </summary>
        public void SetResetIsBonusOnExit(bool value)
        {
            _resetIsBonusOnExit = value;
        }

        private void ResumeStateMachine()
        {
            StateMachine.Resume();
        }

        private void SlotEventDispatcher(IEvent e)
        {
            GameEnvironment.SlotEventDispatcher.Dispatch(e);
        }


        private void BackToLobby()
        {
            new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.NoChange).Execute();
        }

        /// <summary>
        /// Subscribes to handlers owned by _startBonusModel, so OnInitialize must already have run.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            StateMachine.Bonus.ParamedEntered += HandleBonusEntered;
            StateMachine.BonusRecovery.ParamedEntered += _startBonusModel.HandleBonusRecoveryEntered;
            StateMachine.MakeRequestToBonus.Triggered += _startBonusModel.OnMakeRequestToBonusTriggered;
        }

        protected override void OnStop()
        {
            // Removes exactly the three handlers added in OnStart, in reverse order relative to
            // the base call.
            StateMachine.Bonus.ParamedEntered -= HandleBonusEntered;
            StateMachine.BonusRecovery.ParamedEntered -= _startBonusModel.HandleBonusRecoveryEntered;
            StateMachine.MakeRequestToBonus.Triggered -= _startBonusModel.OnMakeRequestToBonusTriggered;
            base.OnStop();
        }

        /// <summary>
        /// The current and previous responses are ignored. The bonus starts only while the
        /// controller is still alive, so an entry that arrives after teardown does nothing.
        /// </summary>
        private void HandleBonusEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsControllerAlive)
            {
                _startBonusModel.StartBonus();
            }
        }

        /// <summary>
        /// The three checks are independent ifs, not else branches. Every event, bonus-related or
        /// not, is still passed to base.HandleEvent, so none is consumed here.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var bonusGameStartEvent = e as BonusGameStartEvent;
            if (bonusGameStartEvent != null)
            {
                // Forwards only the restore flag from the event's preloader context to listeners.
                _eventAggregator.BonusStart.Raise(bonusGameStartEvent.PreloaderContext.IsRestore);
            }

            var bonusResultEvent = e as BonusGameResultEvent;
            if (bonusResultEvent != null)
            {
                // Feeds the result together with the latest and previous MakeRequest responses
                // into the model before Process runs on that state.
                _endBonusModel.UpdateAfterBonusGame(bonusResultEvent,
                    StateMachine.MakeRequest.CurrentResponse, StateMachine.MakeRequest.PreviousResponse);

                _endBonusModel.Process();
            }

            var bonusEndEvent = e as BonusGameEndedEvent;
            if (bonusEndEvent != null)
            {
                // Finishing runs before BonusEnded is raised, so listeners observe the model after
                // it has handled the end.
                _endBonusModel.ProcessFinish(bonusEndEvent, StateMachine.MakeRequest.CurrentResponse);
                _eventAggregator.BonusEnded.Raise();

                //Here can be second bonus feature start
                if (BonusFeature.HasNextFeature)
                {
                    // Chains bonuses: if the feature queue still holds an item, a new bonus starts
                    // right after the previous one ends, without waiting for another state machine
                    // entry.
                    _startBonusModel.StartBonus();
                }
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Accepts any number of ids, including none, and appends them in order.
        /// </summary>
        public void AddNoPleloaderBonusIds(params int[] ids)
        {
            _noPreloaderBonusGames.AddRange(ids);
        }

        /// <summary>
        /// The returned task is the start model's own, so awaiting it waits for that model to
        /// finish ignoring the bonus.
        /// </summary>
        public Task IgnoreBonus()
        {
            return _startBonusModel.IgnoreBonus();
        }


        public void ShowMegaWinPopupAfterBonus(bool show)
        {
            _showMegaWinPopupAfterBonus = show;
        }

        /// <summary>
        /// Builds the restore popup from the current spin win and the formatter of the free-spins
        /// DTO factory. The factory is read at call time, not at initialization.
        /// </summary>
        private async Task<OperationResult<BonusRestorePopupResult>> CreateAndShowPopupInternal()
        {
            return await BonusRestorePopup.Show(_commandFactory, MachineModel.Spin.Win,
                _modifyFreeSpinsDtoFactory.GetPopResultFormatter(), _uiFactory,
                new BonusRestorePopupContext
                {
                    UpperCaption = Resources.youve_won,
                    ButtonText = Resources.collect,
                    BottomCaption = string.Format(Resources.you_still_have_number_of_bonuses, 2)
                });
        }



        /// <summary>
        /// Passes this component as the command's context and returns the command's bool result to
        /// EndBonusModel, which holds this method as a callback.
        /// </summary>
        private async Task<bool> ShowRateUsCheck()
        {
            return await _commandFactory.Get<IRateUsCheckCommand>().Execute(this);
        }
    }
}
