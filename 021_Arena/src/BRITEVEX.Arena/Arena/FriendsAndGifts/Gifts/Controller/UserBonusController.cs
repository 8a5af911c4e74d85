/*
 * Collects the player's gift-center bonuses and keeps client state in step with the server's
 * answer. LoadUserBonuses refreshes the bonus service and turns each supported bonus into a list
 * item model, and a chain of Build helpers fills in display text, machine names, amounts and
 * cashback sub-types. OnUserBonusProcess locks the view context and shows an overlay. It then
 * sends the bonus either to the mystery-gift command or to CollectUserBonus, which wraps the
 * service call in retry and error-popup strategies. A successful collect updates balances,
 * publishes reward events when the response lists sku results, logs analytics and marks the bonus
 * collected. CollectedUserBonuses, LucyGiftCollected and MiniGameCollected record outcomes for
 * callers to read afterwards.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Autofac;
using Core.Controllers.Infra.Events;
using Core.Utils;
using EventBus;
using EventBus.Request.Publish;
using Managers.MoneyBalance.API.Settings.Model;
using MemoryRepository.Context;
using MemoryRepository.Repository.Abstract;
using Evtero.Core.Lifetime.Attributes.Scene;
using Evtero.Ext;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.Alert.Popup.Errors.API;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MiniGame;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Dto;
using BRITEVEX.EventBusExtensions.EventsMetadata;
using BRITEVEX.EventBusExtensions.Extensions;
using BRITEVEX.Shared.Gifts.Model.ListItems;
using BRITEVEX.Shared.Gifts.Model.PopUps;
using BRITEVEX.MfeSlot.Api;
using BRITEVEX.MfeSlot.Api.Commands;
using RemoteResources;
using BRITEVEX.Shared.SceneLoader;
using BRITEVEX.Localization.Api;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Games.API.Games;
using BRITEVEX.GameSettings.API;
using SM.Segmentation.Menu.Stickers;
using BRITEVEX.Arena;
using BRITEVEX.Shared.Events.SegmentationMenu;
using BRITEVEX.MysteryGift.API;
using BRITEVEX.MysteryGift.API.CommandParam;
using BRITEVEX.SecondCurrency.API.Enum;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.Shared.Factory.Tokenized;
using BRITEVEX.Shared.Factory.Tokenized.ReplaceTokenRules;
using BRITEVEX.Shared.Gifts.Events;
using BRITEVEX.Shared.Settings;
using BRITEVEX.TextResources;
using BRITEVEX.Model.UnlockFeature;
using BRITEVEX.UnlockFeature;
using BRITEVEX.Shared.Utils;
using BRITEVEX.Shared.Utils.Contracts;
using BRITEVEX.Bonuses.API.Models.Cashback;
using BRITEVEX.Bonuses.API.Models.DynamicTextInGifts;
using SM.Segmentation.API;
using BRITEVEX.Analytic;
using BRITEVEX.Shared.Segmentation;
using BRITEVEX.Shared.Segmentation.Navigation;
using BRITEVEX.Shared.SimpleMoneyGivenSettings;
using BRITEVEX.RenvatraGift.Popup;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using SM.Segmentation.Api;
using BRITEVEX.Shared.Constants;
using XLog;

#endregion

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller
{
  using UserBonusItemModel = BRITEVEX.Shared.Gifts.Model.ListItems.UserBonusItemModel;
  public class UserBonusController : UIControllerBase
  {
    private static readonly Logger Log = LogManager.Default.GetLogger("UserBonusController");

    /// <summary>
    /// Compared against the integer value of BonusType in BuildCompensationPromotionalModel, so
    /// bonuses of this type get the same dynamic-text handling as compensation and promotion
    /// bonuses.
    /// </summary>
    private const int Dex1BonusTypeId = 221;

    /// <summary>
    /// Both events start with an empty delegate, so raising them with no subscribers does not
    /// throw.
    /// </summary>
    public event Action LucyGiftProcessed = () => { };
    public event Action MiniGameProcessed = () => { };

    /// <summary>
    /// Appended by both the normal and the mystery-gift collect paths after success; nothing in
    /// this class removes entries.
    /// </summary>
    public readonly List<UserBonusItemModel> CollectedUserBonuses = new List<UserBonusItemModel>();
    /// <summary>
    /// Set only in CollectUserBonus, after a Lucy gift was collected with a non-null response;
    /// MiniGameCollected is set in CollectMiniGameBonuses.
    /// </summary>
    public bool LucyGiftCollected;
    public bool MiniGameCollected;

    private readonly IEventBusService _eventBusService;
    private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
    private readonly IUserBonusService _userBonusService;
    private readonly RenvatraAnalytics _analytics;
    private readonly IExecutionStrategies _executionStrategies;
    private readonly IGameSession _gameSession;
    private readonly ISecondCurrencyBalanceService _gemsBalanceUpdater;
    private readonly IGamerSettings _gamerSettings;
    private readonly IBoostersService _boostersService;
    private readonly GiftErrorPopups _giftErrorPopups;
    private readonly IBalanceProvider _balanceProvider;
    private readonly IGamesProvider _gamesProvider;
    private readonly GenericCommandProxy _genericCommandProxy;
    /// <summary>
    /// Supplies SupportedBonusTypes, which filters the bonuses GetLoadedUserBonuses reads from the
    /// service.
    /// </summary>
    private GcpSettings _gcpSettings;
    
    public UserBonusController(
      IUserBonusService userBonusService,
      RenvatraAnalytics analytics,
      IOverlayFactory overlayFactory,
      IExecutionStrategies executionStrategies,
      IUIFactory uiFactory,
      IGameSession gameSession,
      IGamerSettings gamerSettings,
      IBoostersService boostersService,
      ISecondCurrencyBalanceService gemsBalanceUpdater,
      GiftErrorPopups giftErrorPopups,
      IEventBusService eventBusService,
      ISocialNetworkProfileProvider socialNetworkProfileProvider,
      IBalanceProvider balanceProvider,
      IGamesProvider gamesProvider, 
      GenericCommandProxy genericCommandProxy, 
      GcpSettings gcpSettings)
      : base(uiFactory, overlayFactory)
    {
      _eventBusService = eventBusService;
      _socialNetworkProfileProvider = socialNetworkProfileProvider;
      _balanceProvider = balanceProvider;
      _gamesProvider = gamesProvider;
      _genericCommandProxy = genericCommandProxy;
      _userBonusService = userBonusService;
      _analytics = analytics;
      _executionStrategies = executionStrategies;
      _gameSession = gameSession;
      _gamerSettings = gamerSettings;
      _boostersService = boostersService;
      _gemsBalanceUpdater = gemsBalanceUpdater;
      _giftErrorPopups = giftErrorPopups;
      _gcpSettings = gcpSettings;
    }


    /// <summary>
    /// Initialization counts as fast; the lifecycle hooks below do no work of their own.
    /// </summary>
    public override bool HasFastInitialization
    {
      get { return true; }
    }

    protected override void OnInitialize()
    {
    }

    protected override void OnStart()
    {
    }

    protected override void OnStop()
    {
    }

    protected override void OnDispose()
    {
    }

    /// <summary>
    /// Declared async void, so the caller cannot await completion or catch exceptions; completion
    /// is signalled through the callback and the two events instead.
    /// </summary>
    public async void OnUserBonusProcess(UserBonusItemModel userBonus, Action callback)
    {
      _analytics.LogEvent(_analytics.CreateEventBuilder(BonusCollectionEvents.BonusCollectionClickEvent(userBonus.BonusType))
                                      .ApplyFunnel("bonus_collection_in_gcp")
                                      .Build());

      // The locked context is passed down so that every popup and retry prompt during collection
      // uses it while the overlay is shown.
      using (IViewContext lockedContext = await ViewContext.Lock())
      {
        using (OverlayFactory.Show(ViewContext))
        {
          // On the mystery path the callback runs only for success or already-collected results;
          // on the normal path it runs after CollectUserBonus returns, whatever the outcome.
          if (userBonus.IsMysteryReplayable)
          {
            await CollectMysteryGiftUserBonus(userBonus, callback, lockedContext);
          }
          else
          {
            await CollectUserBonus(userBonus, lockedContext);
            callback();
          }
        }
      }

      // Both events fire after the lock and overlay are released and depend only on the bonus
      // flags, not on whether collection succeeded.
      if (userBonus.IsLucyGift)
        LucyGiftProcessed();
      if (userBonus.IsChallengesReward)
      {
        MiniGameProcessed();
      }
    }

    /// <summary>
    /// Each With wraps the previous function: no-internet failures retry with a popup, with null
    /// passed as the default result, and recoverable exceptions show the generic error popup.
    /// </summary>
    public async Task<UserBonusItemModel[]> LoadUserBonuses()
    {
      return await Exec.AsyncBlock(async () => await GetUserBonuses())
                       .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, default(UserBonusItemModel[]), StopToken))
                       .With(func => _executionStrategies.ExecuteOnRecoverableException(func, () => _giftErrorPopups.ShowErrorPopup(ViewContext)))
                       .Build();
    }

    private async Task CollectUserBonus(UserBonusItemModel userBonus, IViewContext lockedContext)
    {
      // For this sku id the MFE slot feature must approve collection first; a refusal returns
      // silently, with no popup, analytics or state change.
      if((long) userBonus.SkuId == 200007L)
      {
        bool isCollectionAllowed = await CheckMfeCollectionIsAllowed(userBonus);
        if (!isCollectionAllowed)
        {
          return;
        }
      }
                
      // Kept as a delegate so the retry strategy can invoke the collect call again.
      Func<Task<CollectUserBonusResponse>> collectTask = () => _userBonusService.Collect(userBonus.BonusId, userBonus.BonusType, userBonus.IsFromNewFrontend);

      // The already-collected handler matches only that exact error code: it shows its popup,
      // marks the bonus collected, dispatches the collected event and logs a fail event. Any other
      // error code except success is handled by CheckErrorCode and shows the
      // could-not-be-collected popup.
      var response = await Exec.AsyncBlock(async () => await collectTask())
        .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, default(CollectUserBonusResponse), StopToken))
        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectUserBonusResponse>(func,
          async () => {
            await _giftErrorPopups.ShowAlreadyCollectedPopup(lockedContext);
            userBonus.IsCollected = true;
            DispatchBubblingEvent(new BonusCollectedEvent(1, userBonus));
            EventStreamingSendEvent(userBonus, (long) EventStreamingModel.BonusCollectionResult.AlreadyCollected);
          }, 
          ex => ex.ErrorCode == 
            (int) EventStreamingModel.BonusCollectionResult.AlreadyCollected)
        )
        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectUserBonusResponse>(func,
          async () =>
          {
            await _giftErrorPopups.ShowGiftCouldNotBeCollectedPopup(lockedContext);
          }, 
          ex => CheckErrorCode(ex, userBonus))
        )
        .With(func => _executionStrategies.ExecuteOnRecoverableException(func, () => _giftErrorPopups.ShowErrorPopup(lockedContext)))
        .Build();

      // A null response skips every balance, event, analytics and flag update below.
      if (response != null)
      {
        // With sku results, coins are added locally, boosters are re-fetched, gems are refreshed
        // and reward events are published.
        if (!response.SkuUnitResults.IsNullOrEmpty())
        {
          UpdateCoinsBalanceStatus(response);
          UpdateBoostersStatus(response);
          UpdateGemsBalanceStatus(response);

          PublishRewardEvent(response);
          PublishWildCardRewardEvent(response);
        }
        else if(userBonus.IsGeneralGift)
        {
          await _giftErrorPopups.ShowErrorPopup(lockedContext);
          if (IsControllerAlive == false) return;
        }
        else
        {
          // Here the server-reported balance replaces the local coin balance outright instead of
          // incrementing it.
          if (response.BonusSkuId == SkuId.CoinsSkuId)
          {
            _balanceProvider.Balance.SetRealBalance(response.balance);
          }
        }

        _analytics.LogEvent(_analytics.CreateEventBuilder(BonusCollectionEvents.BonusCollectionSuccessEvent(userBonus.BonusType))
                                        .ApplyFunnel("bonus_collection_in_gcp")
                                        .Build());
        
        // The bonus is recorded, flagged and announced before the challenge and Lucy flags are
        // set.
        CollectedUserBonuses.Add(userBonus);
        userBonus.IsCollected = true;
        DispatchBubblingEvent(new BonusCollectedEvent(1, userBonus));

        if (userBonus.IsChallengesReward)
        {
          CollectMiniGameBonuses(response);
        }

        if (userBonus.IsLucyGift)
        {
          // The counter in the gamer settings grows by one for each Lucy gift collected through
          // this path.
          _gamerSettings.CollectedLucyBonuses.Value += 1;
          LucyGiftCollected = true;
        }
      }
    }
    
    /// <summary>
    /// Parses the machine id from the first sku unit. A non-numeric id returns false, and an
    /// InvalidOperationException from the publish request is logged and also returns false; other
    /// exceptions propagate to the caller.
    /// </summary>
    private async Task<bool> CheckMfeCollectionIsAllowed(UserBonusItemModel userBonus)
    {
      try
      {
        if (int.TryParse(userBonus.RawData.SkuUnits[0].skuData.machineId, out int mfeSlotMachineId))
        {
          UserBonusMfeSlotSkuStartCollecting response =
            await _eventBusService.PublishRequest<UserBonusMfeSlotSkuStartCollecting>("BRITEVEX.MfeSlot",
              "UserBonusMfeSlotSkuStartCollecting",
              new MfeMachineSkuData() {machineId = mfeSlotMachineId}).Task;
          
          Log.Info($"Validation result for MFE with id {mfeSlotMachineId} for user {_gameSession.UserId} is {response.canCollect}");
          return response.canCollect;
        }
        
        return false;
      }
      catch (InvalidOperationException e)
      {
        Log.Error($"{e.GetType()} was thrown for publish request Topic: BRITEVEX.MfeSlot, Event: UserBonusMfeSlotSkuStartCollecting with message {e.Message}");
        return false;
      }
    }

    /// <summary>
    /// Publishes twice on the same topic: a compact array with each unit's result text and sku id,
    /// then the whole response.
    /// </summary>
    private void PublishRewardEvent(CollectUserBonusResponse response)
    {
      var rewardResults =
        response.SkuUnitResults.Select(sku => new BonusCollectedItemParams
        {
          Result = sku.RewardResult.Result.ToString(),
          SkuId = sku.SkuUnit.skuId
        }).ToArray();

      _eventBusService.Publish("BRITEVEX.Arena:GiftUserBonuses", "UserBonusCollected", rewardResults);
      _eventBusService.Publish("BRITEVEX.Arena:GiftUserBonuses", "UserBonusCollectedWithResult", response);
    }
    
    /// <summary>
    /// Only the first RewardViaMiniGame unit is examined, and its game id is published only when
    /// the result is a MiniGameRewardInfo whose gameType is "wild-card".
    /// </summary>
    private void PublishWildCardRewardEvent(CollectUserBonusResponse response)
    {
      UserBonusSkuUnitResultModel wildCardCollectionModel =
        response.SkuUnitResults.FirstOrDefault(s => s.SkuUnit.skuId == SkuId.RewardViaMiniGame);
      if (wildCardCollectionModel != null)
      {
        MiniGameRewardInfo minigameRewardInfo = wildCardCollectionModel.RewardResult.Result as MiniGameRewardInfo;
        if (minigameRewardInfo != null)
        {
          if (minigameRewardInfo.gameType == "wild-card")
          {
            _eventBusService.Publish("BRITEVEX.SlotoCards", "SlotoCardsWildCard", new List<string>() {minigameRewardInfo.gameId});
          }   
        }
      }
    }

    /// <summary>
    /// The gem balance is not computed locally; the service is asked to refresh it with an
    /// increment update type.
    /// </summary>
    private void UpdateGemsBalanceStatus(CollectUserBonusResponse response)
    {
      bool balanceGemsCollectedInBonus = response.SkuUnitResults.Any(sku => sku.SkuUnit.skuId == SkuId.GemsSkuId);
      if(balanceGemsCollectedInBonus)
      {
        _gemsBalanceUpdater.RefreshBalance(BalanceUpdateType.Increment);
      }
    }

    /// <summary>
    /// Any of the three booster sku ids triggers a re-fetch; the call is not awaited and its result
    /// is not used here.
    /// </summary>
    private void UpdateBoostersStatus(CollectUserBonusResponse response)
    {
      bool balanceBoostersCollectedInBonus =
        response.SkuUnitResults.Any(sku => sku.SkuUnit.skuId == SkuId.BoosterLose || sku.SkuUnit.skuId == SkuId.BoosterMulti || sku.SkuUnit.skuId == SkuId.BoosterWin);
      if (balanceBoostersCollectedInBonus)
      {
        _boostersService.GetActiveBoosters(StopToken);
      }
    }

    /// <summary>
    /// Sums the amounts of all coin units onto the current real balance; for example, units of 500
    /// and 1500 on a balance of 10000 give 12000.
    /// </summary>
    private void UpdateCoinsBalanceStatus(CollectUserBonusResponse response)
    {
      UserBonusSkuUnitResultModel[] balanceCollectedInBonus = response.SkuUnitResults.Where(sku => sku.SkuUnit.skuId == SkuId.CoinsSkuId).ToArray();

      if (balanceCollectedInBonus.Length > 0)
      {
        var bonusAmount = balanceCollectedInBonus.Sum(i => i.SkuUnit.skuData.amount);
        _balanceProvider.Balance.SetRealBalance(_balanceProvider.Balance.RealBalance + bonusAmount);
      }
    }

    /// <summary>
    /// Sets the flag when any unit is a mini-game reward; nothing in this class resets it to false.
    /// </summary>
    private void CollectMiniGameBonuses(CollectUserBonusResponse response)
    {
      if (response.SkuUnitResults.Where(sku => sku.SkuUnit.skuId == SkuId.RewardViaMiniGame).ToArray().Any())
      {
        MiniGameCollected = true;
      }
    }

    /// <summary>
    /// If the controller stopped while the refresh was awaited, an empty array is returned instead
    /// of reading the service.
    /// </summary>
    private async Task<UserBonusItemModel[]> GetUserBonuses()
    {
      await _userBonusService.Refresh();
      if (IsControllerAlive == false)
        return new UserBonusItemModel[0];


      return GetLoadedUserBonuses();
    }

    /// <summary>
    /// Every builder runs before filtering, and models whose RawData is null are then dropped.
    /// </summary>
    private UserBonusItemModel[] GetLoadedUserBonuses()
    {
      return _userBonusService.GetBonuses(_gcpSettings.SupportedBonusTypes)
        .Select(CreateModel)
        .Where(bonus => bonus.RawData!=null)
        .ToArray();
    }

    /// <summary>
    /// Each builder tests its own condition and leaves the model untouched otherwise. GameMania
    /// keys on the first sku unit and the others on bonus type, so a GameMania sku can combine with
    /// any bonus-type builder.
    /// </summary>
    private UserBonusItemModel CreateModel(UserBonus bonus)
    {
      UserBonusItemModel userBonusModel = new UserBonusItemModel(bonus);

      BuildGameManiaModel(bonus, userBonusModel);
      BuildChallengesBonusModel(bonus, userBonusModel);
      BuildCompensationPromotionalModel(bonus, userBonusModel);
      BuildLucyGiftModel(bonus, userBonusModel);
      BuildCashbackBonusModel(bonus, userBonusModel);

      return userBonusModel;
    }

    private void BuildGameManiaModel(UserBonus bonus, UserBonusItemModel userBonusModel)
    {
    
      // The first sku unit's machine id is looked up in the games repository; an unknown id gives
      // an empty machine name.
      if (bonus.SkuUnits != null && bonus.SkuUnits.Length != 0 && bonus.SkuUnits[0].skuId == SkuId.GameMania)
      {
        UserBonusSkuDataDto data = bonus.SkuUnits[0].skuData;
        var game = _gamesProvider.GamesRepository.GetById(data.machine);
        userBonusModel.AdditionalData.MachineName = game == null ? string.Empty : game.Name;
      }
    }
    
    private void BuildChallengesBonusModel(UserBonus bonus, UserBonusItemModel userBonusModel)
    {
      // Dynamic text is applied only when the built message, image URL and sender name are all
      // non-empty; otherwise AdditionalData keeps its existing values.
      if(bonus.BonusType.IsDashesBonusType())
      {
        var dynamicInfo = bonus.GetBonusInfo<DynamicTextInGiftsInfo>();
        if (dynamicInfo != null && !string.IsNullOrEmpty(dynamicInfo.messageTemplate))
        {
          string dynamicMessage = CreateDynamicMessage(bonus);
          if (!string.IsNullOrEmpty(dynamicMessage) && !string.IsNullOrEmpty(dynamicInfo.imageUrl) && !string.IsNullOrEmpty(dynamicInfo.senderName))
          {
            userBonusModel.AdditionalData.ImageUrl = dynamicInfo.imageUrl;
            userBonusModel.AdditionalData.SenderName = dynamicInfo.senderName;
            userBonusModel.AdditionalData.Message = dynamicMessage;
          }
        }
      }
    }

    private void BuildCashbackBonusModel(UserBonus bonus, UserBonusItemModel userBonusModel)
    {
      if (bonus.BonusType == BonusTypeId.CASHBACK)
      {
        CashbackBonusInfo cashbackInfo = bonus.GetBonusInfo<CashbackBonusInfo>();
        if (cashbackInfo != null)
        {
          // cashbackType "CLUB" with cashbackVip true gives "CLUB_VIP"; "CLUB" with cashbackVip
          // false stays "CLUB", and any other type passes through unchanged.
          string bonusType = cashbackInfo.cashbackType == "CLUB" && cashbackInfo.cashbackVip
            ? "CLUB_VIP"
            : cashbackInfo.cashbackType;

          userBonusModel.BonusSubType = bonusType;
        }
      }
    }

    private void BuildLucyGiftModel(UserBonus bonus, UserBonusItemModel userBonusModel)
    {
      if(bonus.BonusType == BonusTypeId.LUCY_GIFT)
      {
        // For Lucy gifts the displayed amount comes from the bonus value.
        userBonusModel.Amount = bonus.GetBonusValue();
      }
    }

    private void BuildCompensationPromotionalModel(UserBonus bonus, UserBonusItemModel userBonusModel)
    {
      // Uses the same all-three-non-empty rule as BuildChallengesBonusModel before filling
      // AdditionalData.
      if(bonus.BonusType == BonusTypeId.COMPENSATION ||
        bonus.BonusType == BonusTypeId.PROMOTION ||
        (int) bonus.BonusType == Dex1BonusTypeId //this bonus type is not part of the core BonusTypeId, because it is used in another product
        )
      {
        DynamicTextInGiftsInfo dynamicInfo = bonus.GetBonusInfo<DynamicTextInGiftsInfo>();
        if (dynamicInfo != null && !string.IsNullOrEmpty(dynamicInfo.messageTemplate))
        {
          string dynamicMessage = CreateDynamicMessage(bonus);
          if(!string.IsNullOrEmpty(dynamicMessage) && !string.IsNullOrEmpty(dynamicInfo.imageUrl) && !string.IsNullOrEmpty(dynamicInfo.senderName))
          {
            userBonusModel.AdditionalData.ImageUrl = dynamicInfo.imageUrl;
            userBonusModel.AdditionalData.SenderName = dynamicInfo.senderName;
            userBonusModel.AdditionalData.Message = dynamicMessage;
          }
          
        }
      }
    }

    /// <summary>
    /// Logs a collection-fail analytics event carrying the error code, in the same funnel as the
    /// click and success events.
    /// </summary>
    private void EventStreamingSendEvent(UserBonusItemModel userBonus, long errorCode)
    {
      _analytics.LogEvent(_analytics.CreateEventBuilder(BonusCollectionEvents.BonusCollectionFailEvent(userBonus.BonusType, errorCode))
        .ApplyFunnel("bonus_collection_in_gcp")
        .Build());
    }

    /// <summary>
    /// Returns true for any code other than AlreadyCollected and Success, and logs the failure as a
    /// side effect. For example, the AlreadyCollected code returns false and leaves that case to
    /// the earlier handler.
    /// </summary>
    private bool CheckErrorCode(ApiResponseException ex, UserBonusItemModel userBonus)
    {
      if (ex.ErrorCode != (int) EventStreamingModel.BonusCollectionResult.AlreadyCollected
        && ex.ErrorCode != (int) EventStreamingModel.BonusCollectionResult.Success)
      {
        EventStreamingSendEvent(userBonus, ex.ErrorCode);

        return true;
      }

      return false;
    }

    /// <summary>
    /// Fills the {userName} and {bonusValue} tokens. The name is the social profile's first name
    /// when the login has one and a resource string otherwise, and the value is comma-separated.
    /// Callers check that the info is non-null first; only InvalidOperationException is caught, and
    /// it yields an empty string, which callers treat as no message.
    /// </summary>
    private string CreateDynamicMessage(UserBonus bonus)
    {
      string localizedMessage = string.Empty;
      try
      {
        localizedMessage = new TemplateTextBuilder(
            bonus.GetBonusInfo<DynamicTextInGiftsInfo>().messageTemplate, 
            '{', 
            '}')
          .With("userName",
            _gameSession.LoginMode.HasSocialProfile ? _socialNetworkProfileProvider.FirstName : AppResources.There)
          .With("bonusValue", bonus.GetBonusValue().ToCommaSeparatedString())
          .Build();
      }
      catch (InvalidOperationException exc)
      {
        Log.Error("Can not create dynamic message", exc);
      }

      return localizedMessage;
    }

    /// <summary>
    /// Runs the mystery-gift command by topic and name, passing this controller, the locked context
    /// and the overlay factory. Any result other than Success or ErrorAlreadyCollected leaves the
    /// bonus unmarked, and the callback is not invoked.
    /// </summary>
    private async Task CollectMysteryGiftUserBonus(UserBonusItemModel userBonus, Action callback, IViewContext viewContext)
    {
      MysteryGiftControllerResult statusCode = await _genericCommandProxy.Execute<MysteryGiftControllerResult, MysteryGiftCommandParams>("MysteryGiftEventsTopic", "PlayMysteryGiftBonus",
        new MysteryGiftCommandParams(this, viewContext, OverlayFactory));

      if (statusCode == MysteryGiftControllerResult.Success || statusCode == MysteryGiftControllerResult.ErrorAlreadyCollected)
      {
        // Already-collected results show a popup first but are then treated like success, so the
        // list item is updated either way.
        if (statusCode == MysteryGiftControllerResult.ErrorAlreadyCollected)
        {
          await _giftErrorPopups.ShowAlreadyCollectedPopup(viewContext);
        }
        userBonus.IsCollected = true;
        DispatchBubblingEvent(new BonusCollectedEvent(1, userBonus)); 
        callback();
        CollectedUserBonuses.Add(userBonus);
      }
    }
  }
}
