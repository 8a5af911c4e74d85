/*
 * Connects a slot game to the personal-jackpot service through the event bus. InitData parses
 * per-machine keys, and OnInitialize picks this game's entry, hooks state-machine transitions,
 * loads the panel view and subscribes to service messages. An init transition locks the bottom
 * panel and publishes AddKeys. The InitializedModel reply builds the view, releases the shared
 * wait action that holds back the init animations, and unlocks the panel. Prize-pool updates are
 * deferred until a spin-ending transition, while bet and server refreshes apply at once, and spin
 * responses with jackpot wins are republished as popup data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine;
using SYDENOR.Common.UI.ViewContext;
using Core.UI;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Newtonsoft.Json.Linq;
using ReelsEngine.BaseGame;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View.Communication;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.EventBusExtensions.BetInfo;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots.EventInfoType;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots.UI;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions;
using BRITEVEX.PersonalJackpots.API;
using BRITEVEX.PersonalJackpots.API.Data;
using BRITEVEX.PersonalJackpots.API.Events;
using XLog;
using StateMachineExtensions = BRITEVEX.Machines.Slots.StateMachineExtensions;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots
{
    public class PersonalJackpotsComponent : SlotComponentBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PersonalJackpotsComponent");

        /// <summary>
        /// A single instance returned by PanelInitWaitAction to every init animation; InitUi sets
        /// Skip on it so all of them can continue together.
        /// </summary>
        private readonly WaitAction _waitAction = new WaitAction();
        private readonly IEventBusService _eventBusService;
        private readonly List<IDisposable> _subscriptions;
        private readonly IPersonalJackpotsView _view;
        private readonly IObservableViewContext _observableViewContext;
        /// <summary>
        /// Set by InitUi. UpdatePrizePool, ForceUpdateModel and AddAdditionalPanel read or write
        /// its jackpots, so they expect InitUi to have run first.
        /// </summary>
        private PersonalJackpotsInfoDto _lastReceivedModel;
        private double _currentTotalBet;
        /// <summary>
        /// Becomes true in OnInitTriggered; before that, bet updates only store the total bet.
        /// </summary>
        private bool _init;

        /// <summary>
        /// Holds at most one pending view refresh. A newer prize-pool update replaces an older one,
        /// so only the latest is applied when a spin-ending transition fires.
        /// </summary>
        private System.Action _runUpdatePanelAction;

        private PersonalJackpotKeysDto _configData;

        /// <summary>
        /// Filled by InitData and keyed by machine id; OnInitialize looks up GameId in it.
        /// </summary>
        public Dictionary<int, PersonalJackpotKeysDto> KeysByMachineId;
        public int StartIndex;

        public PersonalJackpotsComponent(IEventBusService eventBusService,
            AnimationPlayerComponent animationPlayerComponent, IObservableViewContext observableViewContext)
        {
            _eventBusService = eventBusService;
            _observableViewContext = observableViewContext;
            _subscriptions = new List<IDisposable>();
            _view = new PersonalJackpotsView(animationPlayerComponent.AnimationPlayer);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // When the map has no entry for GameId, _configData is left unset.
            if (!KeysByMachineId.IsNullOrEmpty() && KeysByMachineId.ContainsKey(GameId))
            {
                _configData = KeysByMachineId[GameId];
            }

            StateMachine.InitToBonusRecovery.Triggered += OnInitTriggered;
            StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.BeginFreeSpins.Exited += OnBeginFreeSpinsExited;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;

            // The existing action is captured before SetLazyAnimation replaces it, so the new
            // animation can wrap it. The order is: wait for the model, then the previous animation
            // (or an empty zero-length one), then resume the state machine.
            var initToIdle = StateMachine.InitToIdle.Action;
            StateMachine.InitToIdle.SetLazyAnimation(action =>
                new SeriesAction(PanelInitWaitAction(), initToIdle ?? new EmptyIntervalAction(0), new FuncIntervalAction(() =>
                {
                    StateMachine.Resume();
                })));
            // Free-spin recovery only waits for the model, with nothing else added.
            StateMachine.FreeSpinRecoveryToFreeSpin.SetLazyAnimation(PanelInitWaitAction);

            StateMachine.MakeRequest.ParamedExited += OnMakeRequestParamedExited;

            // These transitions end a spin; each one flushes any deferred prize-pool refresh.
            StateMachine.RegularSpinToIdle.Triggered += OnUpdatePanel;
            StateMachine.StopToBeginFreeSpin.Triggered += OnUpdatePanel;
            StateMachine.StopToScatter.Triggered += OnUpdatePanel;

            // Respin machines add a recovery-init transition that also waits for the model, and a
            // respin start that also flushes the deferred refresh.
            if (StateMachine is ExtendedRespinGameStateMachine<SpinResponseEx> stateMachine)
            {
                stateMachine.InitToRespinsRecovery.Triggered += OnInitTriggered;
                var initToRespinsRecovery = stateMachine.InitToRespinsRecovery.Action;
                stateMachine.InitToRespinsRecovery.SetLazyAnimation(action => new SeriesAction(PanelInitWaitAction(), initToRespinsRecovery ?? new EmptyIntervalAction(0)));
                stateMachine.BeginRespinsToRespins.Triggered += OnUpdatePanel;
            }

            // The resource name is a format pattern: a prefix of "pj_" gives "pj_{0}", passed
            // together with StartIndex.
            _view.InitializeResource(GameEnvironment.RootScene, _configData.ResourcePrefix + "{0}", StartIndex);

            _subscriptions.Add(_eventBusService.Subscribe<PersonalJackpotsInfoDto>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.InitializedModel", InitUi));
            _subscriptions.Add(_eventBusService.Subscribe<UpdateInfoDto>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.ResponseUpdatedModelWithNewBet",
                ChangeBet));
            _subscriptions.Add(_eventBusService.Subscribe<UpdateInfoDto>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.MessageUpdatePrizePool",
                UpdatePrizePool));
            _subscriptions.Add(_eventBusService.Subscribe<UpdateInfoDto>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.ResponseUpdatedModelFromServer",
                ForceUpdateModel));
            // The same close-all event is handled here for a string payload, for a payload-less
            // publish (as sent by the popup component), and on the bonus-game channel. All three
            // request fresh data from the server.
            _subscriptions.Add(_eventBusService.Subscribe<string>(
                "InternalSlot", "PersonalJackpots.CloseAllPopups",
                ResetAllWonPrizePoolTag));
            _subscriptions.Add(_eventBusService.SubscribeSimple("InternalSlot",
                "PersonalJackpots.CloseAllPopups",
                ResetAllWonPrizePool));
            _subscriptions.Add(_eventBusService.Subscribe<object>("BRITEVEX.BonusGame", "PersonalJackpots.CloseAllPopups",
                ResetAllWonPrizePoolByData));
            _subscriptions.Add(_eventBusService.Subscribe<ErrorInfoDto>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.Error",
                ErrorHandler));
            _subscriptions.Add(_eventBusService.Subscribe<DefaultTotalBetDto>("BRITEVEX.Machines:MachinesActivity",
                "BetInfoUpdated", ReceiveCurrentTotalBet));
            _subscriptions.Add(_eventBusService.Subscribe<IAdditionalPersonalJackpotPanelInfo>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.AddAdditionalPanel", AddAdditionalPanel));
            _subscriptions.Add(_eventBusService.Subscribe<string[]>("BRITEVEX.PersonalJackpots",
                "PersonalJackpots.RemoveAdditionalPanel", RemoveAdditionalPanel));

            // Asks for the bet info to be republished, so ReceiveCurrentTotalBet stores the
            // current total bet before any request is sent.
            _eventBusService.PublishSimple("BRITEVEX.Machines:MachinesActivity", "UpdateBetInfo");
        }

        /// <summary>
        /// Each array entry needs id, key, groupKey, jackpotIdPrefix and resourcePrefix. A repeated
        /// id overwrites the earlier entry. Without "keysByMachineId" the map is left as it was.
        /// </summary>
        public override void InitData(Dictionary<string, object> data)
        {
            if (data.ContainsKey("keysByMachineId"))
            {
                var list = data["keysByMachineId"].ParseJArray();
                KeysByMachineId = new Dictionary<int, PersonalJackpotKeysDto>();
                foreach (var dictionary in list)
                {
                    var configData = new PersonalJackpotKeysDto(
                        dictionary["key"].Str(),
                        dictionary["groupKey"].Str(),
                        dictionary["jackpotIdPrefix"].Str(),
                        dictionary["resourcePrefix"].Str());
                    KeysByMachineId[dictionary["id"].Int()] = configData;
                }
            }
        }

        protected override void OnDispose()
        {
            // Tells the service to drop this game's keys before the subscriptions below are
            // disposed.
            _eventBusService.Publish("BRITEVEX.PersonalJackpots", "PersonalJackpots.RequestRemoveKeys", _configData.Key);

            // The unsubscriptions mirror the handlers attached in OnInitialize.
            if (StateMachine is ExtendedRespinGameStateMachine<SpinResponseEx> stateMachine)
            {
                stateMachine.InitToRespinsRecovery.Triggered -= OnInitTriggered;
                stateMachine.BeginRespinsToRespins.Triggered -= OnUpdatePanel;
            }

            StateMachine.InitToBonusRecovery.Triggered -= OnInitTriggered;
            StateMachine.InitToIdle.Triggered -= OnInitTriggered;
            StateMachine.BeginFreeSpins.Exited -= OnBeginFreeSpinsExited;
            StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;

            StateMachine.MakeRequest.ParamedExited -= OnMakeRequestParamedExited;

            StateMachine.RegularSpinToIdle.Triggered -= OnUpdatePanel;
            StateMachine.StopToScatter.Triggered -= OnUpdatePanel;
            StateMachine.StopToBeginFreeSpin.Triggered -= OnUpdatePanel;

            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            base.OnDispose();
        }

        /// <summary>
        /// The pending action runs once and is then cleared, so a later spin-ending transition with
        /// no new update does nothing.
        /// </summary>
        private void OnUpdatePanel(Event obj)
        {
            if (_runUpdatePanelAction != null)
            {
                _runUpdatePanelAction();
                _runUpdatePanelAction = null;
            }
        }

        private AbstractIntervalAction PanelInitWaitAction()
        {
            return _waitAction;
        }

        /// <summary>
        /// Errors for other games' keys are ignored. An expired context or a bet validation error
        /// sends the player back to the lobby.
        /// </summary>
        private void ErrorHandler(ErrorInfoDto errorData)
        {
            if (errorData.Key != _configData.Key)
            {
                return;
            }

            if (errorData.StatusCode == StatusCodeDto.ExpiredContext ||
                errorData.StatusCode == StatusCodeDto.BetValidationError)
            {
                new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.CheckStatej)
                    .Execute();
            }
        }

        private void ResetAllWonPrizePoolTag(string tag)
        {
            ResetAllWonPrizePool();
        }

        private void ResetAllWonPrizePool()
        {
            SendConfigure("PersonalJackpots.RequestGetDataFromServer");
        }

        private void ResetAllWonPrizePoolByData(object data)
        {
            SendConfigure("PersonalJackpots.RequestGetDataFromServer");
        }

        /// <summary>
        /// Once init has run, every bet change also sends a change-bet request carrying the new
        /// total.
        /// </summary>
        private void ReceiveCurrentTotalBet(DefaultTotalBetDto totalBetDto)
        {
            _currentTotalBet = totalBetDto.GetFullTotalBet();
            if (_init)
            {
                SendConfigure("PersonalJackpots.RequestChangeBet");
            }
        }

        /// <summary>
        /// The bottom panel and cheat area stay locked under the feature name until InitUi unlocks
        /// them. _init is set after AddKeys, so later bet updates send RequestChangeBet.
        /// </summary>
        private void OnInitTriggered(Event e)
        {
            _eventBusService.Publish("BRITEVEX.Machines:BottomPanel", "BottomPanelLockByManager", "PersonalJackpotFeature");
            _eventBusService.Publish("BRITEVEX.Machines:BottomPanel", "CheatAreaLockByManager", "PersonalJackpotFeature");
            SendConfigure("PersonalJackpots.AddKeys");
            _init = true;
        }

        /// <summary>
        /// Every request carries the key, the group key and the stored total bet, which is still 0
        /// if no bet info has arrived.
        /// </summary>
        private void SendConfigure(string eventName)
        {
            var data = new PersonalJackpotsData(_configData.Key, _configData.GroupKey, _currentTotalBet);
            _eventBusService.Publish("BRITEVEX.PersonalJackpots", eventName, data);
        }

        /// <summary>
        /// An invalid model returns before the wait action is skipped and before the panel is
        /// unlocked.
        /// </summary>
        private void InitUi(PersonalJackpotsInfoDto model)
        {
            if (!ValidModel(model.jackpots))
            {
                return;
            }

            if (_waitAction != null)
            {
                _waitAction.Skip = true;
            }
        
            _lastReceivedModel = model;
            _view.InitPersonalJackpots(model.jackpots, _configData.JackpotIdPrefix, _configData.ResourcePrefix);
            _eventBusService.Publish("BRITEVEX.Machines:BottomPanel", "BottomPanelUnlockByManager", "PersonalJackpotFeature");
            _eventBusService.Publish("BRITEVEX.Machines:BottomPanel", "CheatAreaUnLockByManager", "PersonalJackpotFeature");
        }

        private void ChangeBet(UpdateInfoDto updateInfoDto)
        {
            if (updateInfoDto.Key != _configData.Key)
            {
                return;
            }

            if (!ValidModel(updateInfoDto.JackpotsData))
            {
                return;
            }

            // Applied straight to the view; _lastReceivedModel is not changed here.
            _view.SetPersonalJackpotsModel(updateInfoDto.JackpotsData);
        }
    
        private void UpdatePrizePool(UpdateInfoDto updateInfoDto)
        {
            if (updateInfoDto.Key != _configData.Key)
            {
                return;
            }

            if (!ValidModel(updateInfoDto.JackpotsData))
            {
                return;
            }
        
            // Stored immediately, so OnBeginFreeSpinsExited and AddAdditionalPanel see the newest
            // values even before the deferred refresh runs.
            _lastReceivedModel.jackpots = updateInfoDto.JackpotsData;
            // During free spins, the deferred action sets the whole model from _lastReceivedModel
            // when it runs. Otherwise it runs the update path with this message's array. For
            // example, if updates A then B arrive in the base game, only B reaches the view.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                _runUpdatePanelAction = () =>
                {
                    _view.SetPersonalJackpotsModel(_lastReceivedModel.jackpots);
                };
                return;
            }
        
            _runUpdatePanelAction = () =>
            {
                _view.UpdatePersonalJackpots(updateInfoDto.JackpotsData);
            };
        }

        private void ForceUpdateModel(UpdateInfoDto updateInfoDto)
        {
            if (updateInfoDto.Key != _configData.Key)
            {
                return;
            }

            if (!ValidModel(updateInfoDto.JackpotsData))
            {
                return;
            }

            // A server refresh replaces both the stored jackpots and the view at once, without
            // deferring.
            _lastReceivedModel.jackpots = updateInfoDto.JackpotsData;
            _view.SetPersonalJackpotsModel(updateInfoDto.JackpotsData);
        }

        /// <summary>
        /// A null or empty array is logged as an error and rejected.
        /// </summary>
        private bool ValidModel(PersonalJackpotItemDto[] model)
        {
            if (model == null || model.Length == 0)
            {
                Log.Error(LogCategory.Machine | LogCategory.EventStreaming, "Received not valid model!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// After free spins begin, the view is reset from the last stored model.
        /// </summary>
        private void OnBeginFreeSpinsExited()
        {
            if (_lastReceivedModel == null || !ValidModel(_lastReceivedModel.jackpots))
            {
                return;
            }

            _view.SetPersonalJackpotsModel(_lastReceivedModel.jackpots);
        }

        private void OnMakeRequestParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            NotifyForJackpotsWon(current.FeaturesTrigger);
        }

        /// <summary>
        /// Only triggers of the PersonalJackpotWon type whose first value is NrePersonalJackpotWon
        /// are used. Each one expects a goods item with skuId 0, since Enumerable.First throws when
        /// none exists. The holder argument is passed as null.
        /// </summary>
        private List<PersonalJackpotShowPopupEventInfo> GetPersonalJackpotWonValueById(NreFeaturesTrigger[] featuresTriggers)
        {
            var personalJackpotEventInfo = new List<PersonalJackpotShowPopupEventInfo>();

            for (var i = 0; i < featuresTriggers.Length; i++)
            {
                var featureTrigger = featuresTriggers[i];
                if (!FeatureTriggersContainsWonJackpot(featureTrigger))
                {
                    continue;
                }
				
                var personalJackpotWon = (NrePersonalJackpotWon)featureTrigger.Values[0];
                var prizeValue = GetPrizeValue(personalJackpotWon.goods.First(item => item.skuId == 0).skuData);
                personalJackpotEventInfo.Add(new PersonalJackpotShowPopupEventInfo(
                    personalJackpotWon.jackpotType,
                    prizeValue, GameId, null));
            }
            return personalJackpotEventInfo;
        }

        private bool FeatureTriggersContainsWonJackpot([NotNull] NreFeaturesTrigger featureTrigger)
        {
            var isPersonalJackpotFeatureTypeWin = featureTrigger.WinType == FeaturesType.PersonalJackpotWon;
            var isValuesContainsNrePersonalJackpotWonData = featureTrigger.Values != null && featureTrigger.Values.Length > 0 &&
                                                            featureTrigger.Values[0] is NrePersonalJackpotWon;
            return isPersonalJackpotFeatureTypeWin && isValuesContainsNrePersonalJackpotWonData;
        }

        /// <summary>
        /// Anything other than a string-to-JToken dictionary with an "amount" key gives 0. Data
        /// {"amount": 2500} gives 2500.
        /// </summary>
        private PersonalJackpotsType GetPrizeValue(object data)
        {
            var amount = data as IDictionary<string, JToken>;
            if (amount == null || !amount.ContainsKey("amount"))
            {
                return new PersonalJackpotsType(0);
            }

            return new PersonalJackpotsType((long)amount["amount"]);
        }

        /// <summary>
        /// Publishes only when at least one win was found; PersonalJackpotPopupAnimationComponent
        /// stores this list for its popups.
        /// </summary>
        private void NotifyForJackpotsWon(NreFeaturesTrigger[] featuresTriggers)
        {
            var scatterWinInfo = GetPersonalJackpotWonValueById(featuresTriggers);
            if (scatterWinInfo.Count > 0)
            {
                _eventBusService.Publish("InternalSlot",
                    "PersonalJackpots.ShowPopups", scatterWinInfo);
                Log.Info("Won personal jackpots");
            }
        }

        /// <summary>
        /// Unknown holder ids are ignored. After the panel is added, the view is given the last
        /// model so the new panel shows current values.
        /// </summary>
        private void AddAdditionalPanel([NotNull]IAdditionalPersonalJackpotPanelInfo panelInfo)
        {
            var scene = GetActualScene(panelInfo.HolderId);
            if (scene == null)
            {
                return;
            }
            _view.AddAdditionalPanel(scene, panelInfo.PanelInfo);
            _view.SetPersonalJackpotsModel(_lastReceivedModel.jackpots);
        }

        /// <summary>
        /// Only "FeatureTopMostHolder" and "ObservableView" map to a scene; any other id gives
        /// null.
        /// </summary>
        [CanBeNull]
        private ContainerNode GetActualScene(string sceneId)
        {
            if (sceneId == "FeatureTopMostHolder")
            {
                return Scenes.FeatureTopMost;
            }
            if (sceneId == "ObservableView")
            {
                return _observableViewContext.ViewContext.View;
            }
            return null;
        }

        private void RemoveAdditionalPanel(string[] resourceKeys)
        {
            _view.RemoveAdditionalPanel(resourceKeys);
        }
    }
}
