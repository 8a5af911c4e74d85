/*
 * Runs the Trillionaire Factory contributive bonus inside the slot. Early initialization asks the
 * contributive bonus module over the event bus whether the feature may run, and the stored answer
 * gates the other handlers. Once allowed, it forwards jackpot indicator choices, init animations
 * and respin lock or unlock to that module. It holds the state machine's wait action while the
 * module updates its state and credits rewards to the balance. It shows an error popup when the
 * service is unavailable or the feature is broken when init finishes. It also tells the pay table
 * whether the feature page is available and gives its path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using SM.ContributiveBonus.Api;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Jackpot.API.Model;
using BRITEVEX.Machines.EventBus;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.EarlyInitialization;
using BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.TextResources;
using BRITEVEX.Contracts.Balance;

namespace BRITEVEX.Machines.Slots.Components.TrillionaireFactory
{
  public class TrillionaireFactoryComponent : 
    SlotComponentBase,
    IEarlyInitialization,
    IPayTableAssistant
  {
    /// <summary>
    /// Resource id sent with the initialization request.
    /// </summary>
    public int ModuleResourceId;
    /// <summary>
    /// Maps the jackpot index from the jackpots module to the indicator name sent to the bonus
    /// module. For example, index 2 sends "grand", and any index outside 0 to 2 is ignored.
    /// </summary>
    private static readonly Dictionary<int, string> IndicatorMap = new Dictionary<int, string>
    {
      {
        0,
        "mega"
      },
      {
        1,
        "super"
      },
      {
        2,
        "grand"
      }
    };
    private const string FeatureName = "TrillionaireFactory";
    private InitializeType _initializeType;
    private readonly IEventBusService _eventBusService;
    private readonly IChannelControllable _animationPlayer;
    private readonly IOverlayFactory _overlayFactory;
    private readonly UIFactory _uiFactory;
    private readonly BetManager _betManager;
    private readonly List<IDisposable> _subscriptions;
    private readonly IBalanceProvider _balanceProvider;
    /// <summary>
    /// Wait action taken in UpdateWheelInfo and released in ShowingStatesUpdated.
    /// </summary>
    private WaitAction _updateWaitAction;
    private readonly string _trillionairePayTable = "slot/popups/paytable/scene_trillionaire.object";

    public TrillionaireFactoryComponent(
      IEventBusService eventBusService,
      AnimationPlayerComponent animationPlayerComponent, 
      IOverlayFactory overlayFactory,
      UIFactory uiFactory, 
      BetManager betManager,
      IBalanceProvider balanceProvider)
    {
      this._eventBusService = eventBusService;
      this._animationPlayer = animationPlayerComponent.AnimationPlayer;
      this._overlayFactory = overlayFactory;
      this._uiFactory = uiFactory;
      this._betManager = betManager;
      this._balanceProvider = balanceProvider;
      this._subscriptions = new List<IDisposable>();
    }

    /// <summary>
    /// JackpotStageComponent reads this to decide whether it starts.
    /// </summary>
    public InitializeType ModuleInitializationStatus => this._initializeType;

    async Task IEarlyInitialization.Initialize(int machineId, CancellationToken token)
    {
      string featureName = FeatureName;
      ContributiveBonusInputModel request = new ContributiveBonusInputModel(featureName, machineId, ModuleResourceId);
      string resultTopic = string.Format("Initialized.{0}", featureName);
      // Publishes the request and awaits a reply on "Initialized.TrillionaireFactory".
      // IncorrectConfiguration is passed as the fallback result, and the token can cancel the
      // wait.
      this._initializeType = await this._eventBusService.RequestWithResult("SM.ContributiveBonus", "InitContributiveBonusFeature", resultTopic, request, InitializeType.IncorrectConfiguration, token);
    }

    /// <summary>
    /// Subscribing here, before OnStart, puts the handlers in place for the jackpot and bonus
    /// modules. OnDispose releases them.
    /// </summary>
    protected override void OnInitialize()
    {
      this._subscriptions.Add(this._eventBusService.Subscribe<EligibilityResult>("SM.Jackpots", "JackpotSelected", InitIndicator));
      this._subscriptions.Add(this._eventBusService.Subscribe<int>("SM.Jackpots", "CashLinkBetChanged", ChangeIndicator));
      this._subscriptions.Add(this._eventBusService.Subscribe<WaitActionAndData>("SM.ContributiveBonus", "TryUpdateState", UpdateWheelInfo));
      this._subscriptions.Add(this._eventBusService.SubscribeSimple("SM.ContributiveBonus", "ShowingStatesUpdated", ShowingStatesUpdated));
      this._subscriptions.Add(this._eventBusService.Subscribe<double>("SM.ContributiveBonus", "Rewarded", OnBonusReward));
      this._subscriptions.Add(this._eventBusService.SubscribeSimple("SM.ContributiveBonus", "ServiceUnavailable", ShowErrorPopup));
      base.OnInitialize();
    }

    protected override void OnStart()
    {
      base.OnStart();
      // InitFinished runs when the init transition into idle finishes, when the one into free spin
      // recovery finishes, and on respin machines when the one into respin recovery finishes.
      this.StateMachine.InitToIdle.Finished += new Action(this.InitFinished);
      this.StateMachine.InitToFreeSpinRecovery.Finished += new Action(this.InitFinished);
      // Only a respin state machine has the respins recovery transition, so other machines return
      // here.
      ExtendedRespinGameStateMachine<SpinResponseEx> respinStateMachine = this.StateMachine as ExtendedRespinGameStateMachine<SpinResponseEx>;
      if (respinStateMachine == null)
        return;
      respinStateMachine.InitToRespinsRecovery.Finished += new Action(this.InitFinished);
    }

    protected override void OnStop()
    {
      // Removal with a new delegate works because delegates to the same method and target compare
      // equal.
      this.StateMachine.InitToIdle.Finished -= new Action(this.InitFinished);
      this.StateMachine.InitToFreeSpinRecovery.Finished -= new Action(this.InitFinished);
      ExtendedRespinGameStateMachine<SpinResponseEx> respinStateMachine = this.StateMachine as ExtendedRespinGameStateMachine<SpinResponseEx>;
      if (respinStateMachine != null)
        respinStateMachine.InitToRespinsRecovery.Finished -= new Action(this.InitFinished);
      base.OnStop();
    }

    protected override void OnDispose()
    {
      // Subscriptions are released on dispose, not on stop, so a stopped component still receives
      // these bus messages.
      this._subscriptions.DisposeAll();
      this._subscriptions.Clear();
      base.OnDispose();
    }

    private void InitIndicator(EligibilityResult result)
    {
      this.ChangeIndicator(result.Index);
    }

    private void ChangeIndicator(int indicatorId)
    {
      // Ignored until the feature can start work. For example, CashLinkBetChanged with 5 publishes
      // nothing.
      if (!IndicatorMap.ContainsKey(indicatorId) || this._initializeType != InitializeType.CanStartWork)
        return;
      this._eventBusService.Publish("SM.ContributiveBonus", "ChangeIndicator", IndicatorMap[indicatorId]);
    }

    protected override bool HandleEvent(IEvent e)
    {
      // Forwarding happens only after a successful initialization; the event always goes on to the
      // base handler.
      if (this._initializeType == InitializeType.CanStartWork)
        TrySendNotifyForIndicator(e);
      return base.HandleEvent(e);
    }

    private void TrySendNotifyForIndicator(IEvent e)
    {
      if (e.IsSimpleEvent("AddInitAnimationsEvent"))
      {
        // The wait action goes into the init animation channel and is also handed to the bonus
        // module, together with the current total bet.
        WaitAction waitAction = new WaitAction();
        this._animationPlayer.AddInChannel("InitChannel", waitAction);
        ContributiveBonusInitIndicatorConfiguration initIndicatorConfiguration = new ContributiveBonusInitIndicatorConfiguration(waitAction, this._betManager.TotalBet, "SlotController", 0, "CashLinkHolder");
        this._eventBusService.Publish("SM.ContributiveBonus", "InitIndicator", initIndicatorConfiguration);
      }
      // Respin begin and end lock and unlock state updates in the bonus module.
      if (e.IsSimpleEvent("RespinBegin"))
        this._eventBusService.PublishSimple("SM.ContributiveBonus", "LockUpdateState");
      if (!e.IsSimpleEvent("RespinEnd"))
        return;
      this._eventBusService.PublishSimple("SM.ContributiveBonus", "UnlockUpdateState");
    }

    private void UpdateWheelInfo(WaitActionAndData waitData)
    {
      if (this._initializeType != InitializeType.CanStartWork)
        return;
      // Clearing Skip holds the caller's wait action until the module answers with
      // ShowingStatesUpdated.
      waitData.WaitAction.Skip = false;
      this._updateWaitAction = waitData.WaitAction;
      this._eventBusService.PublishSimple("SM.ContributiveBonus", "UpdateState");
    }

    private void ShowingStatesUpdated()
    {
      if (this._updateWaitAction == null)
        return;
      // Releases the action held by UpdateWheelInfo.
      this._updateWaitAction.Skip = true;
    }

    private void InitFinished()
    {
      // The popup appears only for FeatureBroken; other statuses show nothing here.
      if (this._initializeType != InitializeType.FeatureBroken)
        return;
      this.ShowErrorPopup();
    }

    private void OnBonusReward(double reward)
    {
      // Zero or negative rewards are ignored. Otherwise the balance update matches the one in
      // JackpotStageComponent.
      if (reward <= 0.0)
        return;
      IBalance balance = this._balanceProvider.Balance;
      balance.SetRealBalanceSilent(balance.RealBalance + reward, reward);
      balance.DecreaseDelta(reward);
    }

    private async void ShowErrorPopup()
    {
      // Builds a one-button popup with the generic error texts on a child view context and awaits
      // it.
      await this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(
        this._overlayFactory,
        () => (this._uiFactory).CreateAndInitialize<SmallGenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok).WithOneLineTitle(AppResources.Popups_title_OopsWithDots, AppResources.SomethingWentWrong),
        base.ViewContext.CreateChild(default(CancellationToken)),
        null,
        default(CancellationToken));
      // Dispatched only after the awaited popup task completes.
      this.DispatchBubblingEvent(OpenArenaEvent.Default);
    }

    /// <summary>
    /// The pay table shows the feature page only when initialization allowed work.
    /// </summary>
    public bool IsFeaturePayTableAvailable()
    {
      return this._initializeType == InitializeType.CanStartWork;
    }

    public string GetPayTablePath()
    {
      return this._trillionairePayTable;
    }
  }
}
