/*
 * Runs one mega bonus wheel session from the first spin through any follow-up purchase, and
 * completes with Unit.Nothing when the session ends or fails. OnStart fetches the wheel state
 * while the screen is being created, wires the screen's events and shows it. A Spin click fetches
 * the result and ProcessSpinResponse stores it in _spinResponse, whose bonusId the later collect
 * call needs, so collecting only works after a spin. After collecting, BuyRespinFlow may host a
 * BuyRespinMegaBonusController and forward screen clicks to it through private events. ProcessBuy
 * then either returns the player to the wheel for a respin or golden spin, or ends the session.
 * BonusType, _respinFlow, _isBuyingRespin and both wheel states are shared across these steps and
 * change as the flow moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DynamicConfig;
using Evtero;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using XLog;
using FbDialogTypes = BRITEVEX.Shared.Analytics.EventStreaming.Events.FbDialogTypes;

namespace BRITEVEX.Arena.Arena.MegaBonus
{
  /// <summary>
  /// Exposes the injected command factory through ICommandFactoryAware, and reports its result as
  /// Unit once the session ends.
  /// </summary>
  public class MegaBonusController : BRITEVEX.Shared.UIControllerWithResultBase, ICommandFactoryAware
  {
    private static readonly Logger Log = LogManager.Default.GetLogger("MegaBonus");
    /// <summary>
    /// Fallback percents for maintenance mode. Each value is divided by 100 and assigned to loyalty
    /// statuses 1 through 6 in order.
    /// </summary>
    private static readonly int[] DefaultFakeBonusPercentages = {10, 15, 20, 25, 30, 50};
    private readonly BonusApi _bonusApi;
    private readonly GameSession _gameSession;
    private readonly LoyaltyService _loyaltyService;
    private readonly ControllerFactory _controllerFactory;
    private readonly ExecutionStrategies _executionStrategies;
    private readonly ISocialNetwork _socialNetwork;
    private readonly IDynamicConfig _dynamicConfig;
    private readonly RenvatraAnalytics _analytics;
    private readonly BenefitsUICustomizer _benefitsUiCustomizer;
    private readonly ICommandFactory _commandFactory;
    private readonly BoostersService _boostersService;
    /// <summary>
    /// Assigned in OnStart only when screen creation completes, so it can still be null when OnStop
    /// runs.
    /// </summary>
    private MegaBonusScreen _screen;

    /// <summary>
    /// Wheel state for the current plain or respin wheel. InitializeRespin replaces it with the
    /// respin wheel, and null means the fetch failed.
    /// </summary>
    private MegaBonusValuesResponse _megaBonusInitialState;
    /// <summary>
    /// Fetched only for flows other than Respin. DoGoldenSpin treats null as an error.
    /// </summary>
    private MegaBonusValuesResponse _goldenSpinInitialState;
    /// <summary>
    /// Set by ProcessSpinResponse. OnCollectClicked and the permission handler both read it.
    /// </summary>
    private SpinMegaBonusResponse _spinResponse;
    /// <summary>
    /// While true, a Spin click buys a respin instead of spinning. SetBuyRespinState sets it, and
    /// cancel, DoRespin and DoGoldenSpin clear it.
    /// </summary>
    private bool _isBuyingRespin;
    /// <summary>
    /// Chosen in BuyRespinFlow from a feature flag. The switches over it throw
    /// NotSupportedException for any value other than Respin or GoldenSpinGroupC.
    /// </summary>
    private RespinFlow _respinFlow;

    private FbDialogTypes _esFbMegaBonusReminder;
    private FbDialogTypes _esFbMegaBonus;
    private CancellationTokenSource _closeSelectRespinPopupCtx;

    public MegaBonusController(UIFactory uiFactory, IOverlayFactory overlayFactory, BonusApi bonusApi,
      GameSession gameSession, LoyaltyService loyaltyService, ControllerFactory controllerFactory,
      ExecutionStrategies executionStrategies, ISocialNetwork socialNetwork, IDynamicConfig dynamicConfig,
      RenvatraAnalytics analytics, BenefitsUICustomizer benefitsUiCustomizer, CommandFactory commandFactory,
      BoostersService boostersService) : base(uiFactory, overlayFactory)
    {
      _bonusApi = bonusApi;
      _gameSession = gameSession;
      _loyaltyService = loyaltyService;
      _controllerFactory = controllerFactory;
      _executionStrategies = executionStrategies;
      _socialNetwork = socialNetwork;
      _dynamicConfig = dynamicConfig;
      _analytics = analytics;
      _benefitsUiCustomizer = benefitsUiCustomizer;
      _commandFactory = commandFactory;
      _boostersService = boostersService;
    }

    public TrsService TrsService { get; set; }
    /// <summary>
    /// When IsFake is true, each access creates a new FakeMegaBonusApi instance.
    /// </summary>
    public IMegaBonusApi Api => IsFake ? (IMegaBonusApi) new FakeMegaBonusApi(_gameSession) : _bonusApi;

    private double GoldenSpinMaxValue => _goldenSpinInitialState.MaxValue();

    private double MaxSpinValue => _megaBonusInitialState.MaxValue();

    /// <summary>
    /// Passed to the buy controller on cancel: the plain wheel's maximum in Respin flow, the golden
    /// wheel's maximum otherwise.
    /// </summary>
    private double MaxValue => _respinFlow == RespinFlow.Respin ? MaxSpinValue : GoldenSpinMaxValue;

    /// <summary>
    /// Read by OnStart. DoRespin and DoGoldenSpin reassign it, so later spin, collect and sharing
    /// calls use the new type.
    /// </summary>
    public BonusType BonusType;
    public bool IsFake;
    public bool IsRestore;

    public override bool HasFastInitialization => true;

    public ICommandFactory CommandFactory => _commandFactory;

    protected override void OnInitialize()
    {
      // The reminder type is logged by ProcessBuy's reminder popup, and the other type by the
      // result panel's permission popup.
      _esFbMegaBonusReminder = FbDialogTypes.FBPointLoss;
      _esFbMegaBonus = FbDialogTypes.MegaBonusFacebookPermission;
    }

    /// <summary>
    /// The state request starts before the screen is created so both run at once, and AppException
    /// from it becomes null. If screen creation does not complete, the task is never awaited and
    /// the state stays null. The controller then completes without showing anything, and the
    /// loading overlay is shown only while waiting for the state.
    /// </summary>
    protected override async void OnStart()
    {
      Log.Info(LogCategory.Feature | LogCategory.Api | LogCategory.Init, $"Get Megabonus with type {BonusType}");

      var initialStateTask = Exec.AsyncBlock(() => Api.GetMegaBonus(BonusType))
        .With(func => _executionStrategies.IgnoreException<AppException, MegaBonusValuesResponse>(func, null))
        .Build();

      var screenResult = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<MegaBonusScreen>());

      if (screenResult.IsCompleted)
      {
        _screen = screenResult.Result;
        using (_overlayFactory.Show(ViewContext))
        {
          _megaBonusInitialState = await initialStateTask;
        }
      }

      // Null here covers both a failed request and a screen that was never created.
      if (_megaBonusInitialState == null)
      {
        Log.Warn(LogCategory.Feature | LogCategory.Init, $"Failed to get Megabonus with type {BonusType}");
        Complete(Unit.Nothing);
        return;
      }
      // Only Facebook logins ask the social network. Every other login mode passes false.
      var hasFriendsPermissions = false;
      if (_gameSession.LoginMode == LoginMode.Facebook)
        hasFriendsPermissions = await _socialNetwork.HasPermission(SocialNetworkPermission.Friends);

      InitilizeSpin(hasFriendsPermissions);

      // The screen is added only after InitilizeSpin has subscribed its events.
      Canvas.AddChild(_screen);
      ViewVisibilityChanged?.Invoke(true);
    }

    private void InitilizeSpin(bool hasFriendsPermission)
    {
      _benefitsUiCustomizer.ApplyBenefits(_screen);

      // The config percent is passed to the screen through SetMode.
      var respinCalculationPercent = _dynamicConfig.Get<int>("megabonus:lucy_gift_percent");
      _dynamicConfig.TryGet("megabonus:show_banner", out bool showLucyBonus);
      showLucyBonus &= BonusType == BonusType.DailyBonus;
      _screen.ViewBonusType = BonusType;

      if (_megaBonusInitialState != null)
      {
        // The first wheel can't be cancelled. Golden spins also get the multiplier, truncated to
        // int, and the golden view.
        _screen.CanCancel = false;
        _screen.SetSectors(_megaBonusInitialState.segments.Values.ToArray());
        if (BonusType == BonusType.GoldenSpin)
        {
          _screen.SetMultiplier((int) _megaBonusInitialState.bonusMultiplier);
          _screen.ToGoldenView();
        }
      }

      Log.Info(LogCategory.Feature | LogCategory.Init, "Initialize UI");
      _screen.SetMode(_gameSession.LoginMode == LoginMode.Facebook,
        _gameSession.Features.Contains(GameFeature.BoosterPackOptIn), respinCalculationPercent, hasFriendsPermission,
        _boostersService.IsBonanzaActive, _boostersService.BonanzaMultiplier, IsRestore);

      // Subscribed once per start. SpinAgain reaches the buy controller only while BuyRespinFlow
      // has it attached; otherwise it hits the empty default handler.
      _screen.Spin += OnSpinClicked;
      _screen.Collect += OnCollectClicked;
      _screen.CancelRespin += OnCancelRespinClicked;
      _screen.SpinAgain += () => BuyRespinClick();
      _screen.GiveFriendsPermissionClick += ScreenOnGiveFriendsPermissionClick;
    }

    /// <summary>
    /// Shown from the result panel. A completed popup requests the Friends permission under the
    /// no-internet retry strategy. If granted, user info is refreshed and the panel is redrawn for
    /// the stored _spinResponse with the current permission state.
    /// </summary>
    private async void ScreenOnGiveFriendsPermissionClick()
    {
      _analytics.TrackUI("/Mega-Bonus/FB-20-results/More-Coins/");
      var friendsPermissionResult =
        await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MegaBonusFriendsPermissionsPopup>().With(_analytics));
      if (friendsPermissionResult.IsCompleted)
      {
        _analytics.TrackUI("/Mega-Bonus/FB-20-popup/next-button/");
        _analytics.LogEvent(() => new PreLoginFbDialogActionCompleted(_esFbMegaBonus));

        var permissionGranted = await Exec.AsyncBlock(() => _socialNetwork.AquirePermission("mega bonus", SocialNetworkPermission.Friends))
          .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, false, StopToken))
          .Build();

        if (permissionGranted)
        {
          _commandFactory.Get<UpdateUserInfoCommand>().Execute();
          _screen.SetResultPanelData(_spinResponse, await _socialNetwork.HasPermission(SocialNetworkPermission.Friends));
        }
      }
      else if (friendsPermissionResult.IsCancelled)
      {
        _analytics.TrackUI("/Mega-Bonus/FB-20-popup/X-button/");
        _analytics.LogEvent(() => new PreLoginFbDialogActionCancel(_esFbMegaBonus));
      }
    }

    protected override void OnStop()
    {
      ViewVisibilityChanged?.Invoke(false);
      // The null check covers a start where the screen was never created.
      if (_screen != null)
      {
        Canvas.RemoveChild(_screen, ComponentRemoveMode.None);
        _screen.Dispose();
      }
    }

    protected override void OnDispose()
    {
      // Swapping in a no-op drops outside subscribers while keeping later invocations free of null
      // checks.
      ViewVisibilityChanged = _ => { };
    }

    /// <summary>
    /// These bridge screen clicks to the hosted buy controller. The empty default handlers mean
    /// raising them with no subscriber does nothing.
    /// </summary>
    private event Action BuyRespinClick = () => { };
    private event Action BuyGoldenSpinClick = () => { };
    private event Action<double> CancelRespinClick = _ => { };

    public event Action<bool> ViewVisibilityChanged = _ => { };

    /// <summary>
    /// Subscribed to the buy controller's PaymentPagesReceived. It applies the total-rewards view
    /// using the respin option's points, then sets _isBuyingRespin so the next Spin click buys.
    /// Respin flow shows one cost. The golden flow shows both costs together with the total-rewards
    /// and bonanza state, then draws the golden wheel from _goldenSpinInitialState.
    /// </summary>
    public async void SetBuyRespinState<T>(Option<T> optionRespin, Option<T> optionGoldenSpin)
    {
      ApplyTotalRewardsSocialViewForRespin(optionRespin.srPoints);
      switch (_respinFlow)
      {
        case RespinFlow.Respin:
          _isBuyingRespin = true;
          _screen.CanCancel = true;
          _screen.ViewBonusType = BonusType.RespinMegaBonus;
          _screen.SetBuyRespinState(optionRespin.cost);

          break;

        case RespinFlow.GoldenSpinGroupC:
          _isBuyingRespin = true;
          _screen.CanCancel = true;
          _screen.ViewBonusType = BonusType.GoldenSpin;
          await _screen.SetBuyGoldenSpinState(optionRespin.cost, optionGoldenSpin.cost, TrsService.Enabled, _boostersService.IsBonanzaActive);
          await _screen.SetGoldenSectors(_goldenSpinInitialState.segments.Values.ToArray());

          break;

        default:
          throw new NotSupportedException(_respinFlow.ToString());
      }
    }

    /// <summary>
    /// Replaces the wheel state with the respin wheel and switches the screen according to
    /// _respinFlow. AppException is logged and nulls the state, which leads to HandleError: an
    /// error popup and completion. The NotSupportedException from the switch is not caught here.
    /// </summary>
    private async Task InitializeRespin(int srPoints)
    {
      Log.Info(LogCategory.Feature | LogCategory.Api | LogCategory.Init,
        $"Initialize Respin with {srPoints} sr points");

      try
      {
        _megaBonusInitialState = await Api.GetMegaBonus(BonusType.RespinMegaBonus);

        _screen.CanCancel = false;
        _screen.SetSectors(_megaBonusInitialState.segments.Values.ToArray());

        switch (_respinFlow)
        {
          case RespinFlow.Respin:
            _screen.BuyRespinToRespin();
            break;

          case RespinFlow.GoldenSpinGroupC:
            await _screen.BuyGoldenSpinToRespin(srPoints, _boostersService.IsBonanzaActive);
            break;

          default:
            throw new NotSupportedException();
        }
      }
      catch (AppException e)
      {
        Log.Error(LogCategory.Feature | LogCategory.Api, "Unable to initialize Respin", e);
        _megaBonusInitialState = null;
      }

      if (_megaBonusInitialState == null)
      {
        await HandleError();
      }
    }

    private Task ShowAlreadyCollectedPopup()
    {
      // Awaited by both AlreadyCollectedRetryPolicy overloads before they complete the controller.
      return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>().AsMegaBonus());
    }

    public void ApplyTotalRewardsSocialViewForRespin(int srPoints)
    {
      // Does nothing when total rewards is disabled. Maintenance counts if either the loyalty
      // service or the total-rewards service reports it.
      if (!TrsService.Enabled)
        return;

      _screen.ApplyTotalRewardsSocialViewForRespin(_loyaltyService.SocialStatus, srPoints, _loyaltyService.IsMaintenance || TrsService.IsMaintenance);
    }

    /// <summary>
    /// Returns false when total rewards is disabled, so ProcessSpinResponse falls back to the plain
    /// result panel.
    /// </summary>
    public bool PrepareResultPanelWithTotalRewardsValues(SpinMegaBonusResponse megaBonusResponse)
    {
      if (!TrsService.Enabled)
        return false;

      var isMaintenance = _loyaltyService.IsMaintenance || TrsService.IsMaintenance;

      // Maintenance always uses Regular. Otherwise tierId 3 casts to status 3, while a null
      // tierId, zero or negative values, or 7 and above use the player's current social status.
      var loyaltyLevel = isMaintenance 
        ? LoyaltyStatus.Regular
        : megaBonusResponse.tierId == null || megaBonusResponse.tierId <= 0 || megaBonusResponse.tierId >= 7
          ? _loyaltyService.SocialStatus
          : (LoyaltyStatus) megaBonusResponse.tierId.Value;

      Dictionary<LoyaltyStatus, double> percents;

      if (isMaintenance)
      {
        percents = new Dictionary<LoyaltyStatus, double>();
        var fakeBonusPercentages = DefaultFakeBonusPercentages;

        // Only int entries count, and anything other than exactly six falls back to the defaults.
        // For example, a list of five ints, or six entries where one is not an int, uses
        // DefaultFakeBonusPercentages.
        if (_dynamicConfig.TryGet("megabonus:fake_status_percents", out List<object> fakeBonusPercentagesConfig))
        {
          fakeBonusPercentages = fakeBonusPercentagesConfig.OfType<int>().ToArray();
          if (fakeBonusPercentages.Length != 6)
            fakeBonusPercentages = DefaultFakeBonusPercentages;
        }

        // Index i maps to status i+1. With the defaults, status 1 gets 0.10 and status 6 gets
        // 0.50, and Regular gets likePercent/100, so a likePercent of 20 gives 0.2.
        for (var i = 0; i < 6; i++)
          percents[(LoyaltyStatus) i + 1] = fakeBonusPercentages[i] / 100.0;
        percents[LoyaltyStatus.Regular] = megaBonusResponse.likePercent / 100.0;
      }
      else
      {
        // Outside maintenance the service's own percent table is passed through unchanged.
        percents = TrsService.Percents;
      }
      
      Log.Info(LogCategory.Feature | LogCategory.Social, $"Total rewards values are calculated: status - {loyaltyLevel}, percents - {percents}, isMaintenance mode - {isMaintenance}");
      _screen.ApplyTotalRewardsSocialView(loyaltyLevel, percents, isMaintenance);

      return true;
    }

    private async void OnSpinClicked()
    {
      // A Spin click either buys a respin or spins the wheel, depending on _isBuyingRespin.
      Log.Info(LogCategory.Feature | LogCategory.Event, "Spin clicked");

      if (_isBuyingRespin)
      {
        OnBuyRespin();
        return;
      }

      // The 5000 ms timer starts with the request, so the result is shown no sooner than five
      // seconds after the spin starts. The strategies apply in order: a no-internet retry popup,
      // the already-collected handler, and recoverable exceptions turned into null.
      _screen.StartSpin();

      var delay = GameTimer.Wait(5000);

      var spinResponse = await Exec.AsyncBlock(() => Api.SpinMegaBonus(BonusType))
        .With(func => _executionStrategies.RetryIfNoInternetWithPopup<SpinMegaBonusResponse>(func, ViewContext, null, StopToken))
        .With(_ => AlreadyCollectedRetryPolicy(_))
        .With(_ => _executionStrategies.ReturnOnRecoverableException(_, null))
        .Build();

      // Null covers every failure that the strategy chain turned into a result.
      if (spinResponse != null)
      {
        Log.Info(LogCategory.Feature | LogCategory.Api,
          $"Spin megabonus of type {BonusType} executed successfully");

        await delay;

        ProcessSpinResponse(spinResponse);
      }
      else
      {
        Log.Warn(LogCategory.Feature | LogCategory.Api,
          $"Failed to Spin megabonus of type {BonusType}");

        await HandleError();
      }
    }

    /// <summary>
    /// The share flag comes from the screen. The collect call passes false and the bonusId from the
    /// last spin.
    /// </summary>
    private async void OnCollectClicked(bool share)
    {
      _screen.ShowCollectAnimation();

      Log.Info(LogCategory.Feature | LogCategory.Event, "Collect MegaBonus clicked");

      // The 5350 ms minimum starts with the collect animation and runs alongside the request and
      // any sharing.
      const int delayMs = 5350;
      var delay = GameTimer.Wait(delayMs);

      var collectResult = await Exec.AsyncBlock(() => Api.CollectMegaBonus(false, _spinResponse.bonusId, BonusType))
        .With(func => _executionStrategies.RetryIfNoInternetWithPopup<CollectMegaBonusResponse>(func, ViewContext, null, StopToken))
        .With(_ => AlreadyCollectedRetryPolicy(_))
        .With(_ => _executionStrategies.ReturnOnRecoverableException(_, null))
        .Build();

      if (collectResult != null)
      {
        // The balance is updated from the response before sharing and before any respin offer.
        _gameSession.Balance = collectResult.balance;
        Log.Info(LogCategory.Feature | LogCategory.Api,
          $"MegaBonus collected successfully with balance {_gameSession.Balance}");

        if (share)
          await _commandFactory.Get<ShareGiftCommand>().Execute(this, GetSharing(collectResult), _overlayFactory);

        await delay;

        // Runs only after the minimum delay, so the respin offer appears once the collect
        // animation time has passed.
        await BuyRespinFlow(collectResult);
      }
      else
      {
        Log.Warn(LogCategory.Feature | LogCategory.Api,
          $"Unable to collect MegaBonus");

        await HandleError();
      }
    }

    private void OnCancelRespinClicked()
    {
      // Leaves buy mode and tells the buy controller to cancel, passing the current wheel's
      // maximum.
      _isBuyingRespin = false;
      CancelRespinClick(MaxValue);
    }

    /// <summary>
    /// Offers a purchase only when the collect response allows a respin; otherwise the result is
    /// None and the session ends.
    /// </summary>
    private async Task BuyRespinFlow(CollectMegaBonusResponse collectResult)
    {
      Log.Info(LogCategory.Feature | LogCategory.Payments, "Start to buy ReSpin");

      var buyResult = new BuyResult {Type = BuyRespinType.None};

      if (collectResult.respinAvailable)
      {
        BuyRespinMegaBonusController buyRespinController = null;

        // The RespinMetricsPhase1 flag selects the golden spin flow. Without it, the plain respin
        // flow is used.
        _respinFlow = _gameSession.IsFeatureEnabled(GameFeature.RespinMetricsPhase1)
          ? RespinFlow.GoldenSpinGroupC
          : RespinFlow.Respin;

        // Loads the golden wheel before the buy controller appears, so its multiplier and sectors
        // are ready.
        await PrepareRespinFlow(_respinFlow);

        OperationResult<BuyResult> result;
        try
        {
          // The setup callback keeps a reference to the child and attaches the private events to
          // it. The finally block detaches the three click events even if the controller fails.
          result = await this.CreateAndAddController<BuyRespinMegaBonusController, BuyResult>(_controllerFactory,
            _overlayFactory, c =>
            {
              buyRespinController = c;
              c.RequestGoldenSpin = _respinFlow != RespinFlow.Respin;
              BuyGoldenSpinClick += c.BuyGoldenSpin;
              BuyRespinClick += c.BuyRespin;
              CancelRespinClick += c.Cancel;
              c.PaymentPagesReceived += SetBuyRespinState;
            });
        }
        finally
        {
          if (buyRespinController != null)
          {
            BuyGoldenSpinClick -= buyRespinController.BuyGoldenSpin;
            BuyRespinClick -= buyRespinController.BuyRespin;
            CancelRespinClick -= buyRespinController.Cancel;
          }
        }

        // Any result that did not complete counts as None and ends the session.
        buyResult = result.IsCompleted ? result.Result : new BuyResult {Type = BuyRespinType.None};
      }

      await ProcessBuy(buyResult);

      if (_closeSelectRespinPopupCtx != null)
      {
        _closeSelectRespinPopupCtx.Cancel();
        _closeSelectRespinPopupCtx = null;
      }
    }

    private async Task ProcessBuy(BuyResult buyResult)
    {
      Log.Info(LogCategory.Feature | LogCategory.Payments, $"Make purchase of MegaBonus type {buyResult.Type}");

      // Respin and GoldenSpin return the player to the wheel. None removes and destroys the
      // screen, shows a reminder, and completes.
      switch (buyResult.Type)
      {
        case BuyRespinType.Respin:
          DoRespin(buyResult.SrPoints);
          break;

        case BuyRespinType.GoldenSpin:
          DoGoldenSpin();
          break;

        case BuyRespinType.None:
          ViewVisibilityChanged(false);
          Canvas.RemoveChild(_screen, ComponentRemoveMode.Destroy);

          // Players not logged in with Facebook get the registration reminder. Facebook players
          // without the Friends permission get the permission reminder, but only while the
          // controller is still alive.
          if (_gameSession.LoginMode != LoginMode.Facebook)
          {
            await this.CreateAndAddController<RegistrationInfoPopupController<StandalonePopup>, Unit>(_controllerFactory,
              _overlayFactory, c => c.WithReminderCategory("after-mega-bonus"));
          }
          else if (IsControllerAlive)
          {
            if (!await _socialNetwork.HasPermission(SocialNetworkPermission.Friends))
            {
              var friendsPermissionReminderResult =
                await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MegaBonusFriendsPermissionsReminderPopup>().With(_analytics));
              if (friendsPermissionReminderResult.IsCompleted)
              {
                Log.Info(LogCategory.Feature | LogCategory.Payments, $"MegaBonus successfully bought");
                _analytics.TrackUI("/Mega-Bonus/FB-20-reminder/next-button/");
                _analytics.LogEvent(() => new PreLoginFbDialogActionCompleted(_esFbMegaBonusReminder));

                // Same permission request as on the result panel. A grant refreshes user info
                // without redrawing anything.
                var permissionGranted = await Exec.AsyncBlock(() => _socialNetwork.AquirePermission("mega bonus", SocialNetworkPermission.Friends))
                  .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, false, StopToken))
                  .Build();
                if (permissionGranted)
                  _commandFactory.Get<UpdateUserInfoCommand>().Execute();
              }
              else if (friendsPermissionReminderResult.IsCancelled)
              {
                Log.Info(LogCategory.Feature | LogCategory.Payments, $"Payment is cancelled");
                _analytics.TrackUI("/Mega-Bonus/FB-20-reminder/X-button/");
                _analytics.LogEvent(() => new PreLoginFbDialogActionCancel(_esFbMegaBonusReminder));
              }
            }
          }

          Complete(Unit.Nothing);

          break;

        default:
          throw new NotSupportedException(buyResult.ToString());
      }
    }

    /// <summary>
    /// Picks the share payload from the current BonusType, which a respin or golden spin may have
    /// changed.
    /// </summary>
    private SharingBase GetSharing(CollectMegaBonusResponse collectResult)
    {
      switch (BonusType)
      {
        case BonusType.DailyBonus:
          return new DailyBonusSharing(collectResult.bonusValue);

        case BonusType.RespinMegaBonus:
          return new RespinMegaBonusSharing(collectResult.bonusValue);

        case BonusType.GoldenSpin:
          return new GoldenSpinSharing(collectResult.bonusValue);

        default:
          throw new NotSupportedException(BonusType.ToString());
      }
    }

    private async Task PrepareRespinFlow(RespinFlow respinFlow)
    {
      // Only golden flows fetch a second wheel, behind a loading overlay. Recoverable failures run
      // HandleError and leave null, which DoGoldenSpin later treats as an error.
      if (respinFlow != RespinFlow.Respin)
      {
        using (_overlayFactory.Show(ViewContext))
        {
          _goldenSpinInitialState = await Exec.AsyncBlock(() => Api.GetMegaBonus(BonusType.GoldenSpin))
            .With(func => _executionStrategies.ExecuteOnRecoverableException(func, HandleError, null))
            .Build();

          if (_goldenSpinInitialState != null)
          {
            _screen.SetMultiplier((int)_goldenSpinInitialState.bonusMultiplier);
          }
        }
      }
    }

    private async void DoRespin(int srPoints)
    {
      // Switches to the respin type so the following spin and collect target the respin bonus.
      _isBuyingRespin = false;
      BonusType = BonusType.RespinMegaBonus;

      await InitializeRespin(srPoints);
    }

    private async void DoGoldenSpin()
    {
      _isBuyingRespin = false;
      // The model and the screen both switch to the golden spin type before the golden state is
      // checked.
      BonusType = _screen.ViewBonusType = BonusType.GoldenSpin;

      if (_goldenSpinInitialState == null)
      {
        await HandleError();
      }
      else
      {
        _screen.CentralBtn_SpinNowStatic();
        await _screen.SetGoldenSpinState(false);
      }
    }

    /// <summary>
    /// Routes the purchase to whichever buy method of the hosted controller matches the current
    /// flow.
    /// </summary>
    private void OnBuyRespin()
    {
      switch (_respinFlow)
      {
        case RespinFlow.Respin:
          BuyRespinClick();
          break;

        case RespinFlow.GoldenSpinGroupC:
          BuyGoldenSpinClick();
          break;

        default:
          throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Stores the response for collect and permission refresh, waits for the wheel to stop, then
    /// waits one more second. Guests skip the permission query and pass true, and their share
    /// checkbox is hidden.
    /// </summary>
    private async void ProcessSpinResponse(SpinMegaBonusResponse megaBonusResponse)
    {
      _spinResponse = megaBonusResponse;

      await _screen.StopAtSector(megaBonusResponse.winId);

      await Evtero.GameTimer.Wait(1000);
      _screen.MegaBonus_SoundBgOut();

      // The standard panel and bonus banner are used only when the total-rewards view was not
      // applied.
      if (!PrepareResultPanelWithTotalRewardsValues(megaBonusResponse))
      {
        _screen.MegaBonus_ResultPanelAppearance();
        _screen.ConfigureLucyBonus();
      }
      _screen.SetResultPanelData(megaBonusResponse, _gameSession.LoginMode != LoginMode.Guest ? await _socialNetwork.HasPermission(SocialNetworkPermission.Friends) : true);
      _screen.UpdateButtonsState();

      if (_gameSession.LoginMode == LoginMode.Guest)
      {
        _screen.HideShareCheckbox();
      }
    }

    /// <summary>
    /// Shows the generic error popup and waits for it to close before completing with Unit.Nothing.
    /// </summary>
    private async Task HandleError()
    {
      await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
      Complete(Unit.Nothing);
    }

    /// <summary>
    /// Runs the wrapped call and applies the handler only when the server's error code is
    /// bonus-already-collected. The handler shows the popup and completes the controller, with null
    /// given as the result value.
    /// </summary>
    private async Task<SpinMegaBonusResponse> AlreadyCollectedRetryPolicy(Func<Task<SpinMegaBonusResponse>> func)
    {
      return await _executionStrategies
        .ExecuteOnException < ApiResponseException, SpinMegaBonusResponse >(
          func,
          async () =>
          {
            await ShowAlreadyCollectedPopup();
            Complete(Unit.Nothing);
          },
          ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode),
          null);
    }

    /// <summary>
    /// Same policy as the spin overload, typed for the collect response.
    /// </summary>
    private async Task<CollectMegaBonusResponse> AlreadyCollectedRetryPolicy(
      Func<Task<CollectMegaBonusResponse>> func)
    {
      return await _executionStrategies
        .ExecuteOnException<ApiResponseException, CollectMegaBonusResponse>(
          func,
          async () =>
          {
            await ShowAlreadyCollectedPopup();
            Complete(Unit.Nothing);
          },
          ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode),
          null);
    }
  }
}
