/*
 * Turns collectibles update messages into card-received, set-finished, album-finished and ace
 * challenge events, and wraps several collectibles API calls so that recoverable failures return
 * empty models. Incoming messages are processed at once only when IsShowMessageImmediatly is set;
 * otherwise they are stored in _messagingEventsCache. The cache is drained when the popup assets
 * become ready, when a handler is added to any event, or when ProcessEventsCache is called, but
 * only once every event has a subscriber. Each processed message fetches its albums, credits set
 * and album bonuses to the balance and raises events on the game thread. Subscribe must be called
 * before messages arrive, and Dispose cancels that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Core.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Threading;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Messaging;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Events;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.SlotoCardsV2.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Collectibles.Settings;
using Messaging;
using XLog;

namespace BRITEVEX.Shared.Collectibles.Service {
  using ICollectiblesService = BRITEVEX.SlotoCards.API.Service.ICollectiblesService;
  using LogCategory = BRITEVEX.Shared.Logging.LogCategory;
  using static BRITEVEX.Shared.Logging.LogCategoryExtension;
  using static Nito.AsyncEx.SemaphoreSlimExtensions;
  using CardsReceivedEventArgs = BRITEVEX.SlotoCards.API.Events.CardsReceivedEventArgs;
  using SetFinishedEventArgs = BRITEVEX.SlotoCards.API.Events.SetFinishedEventArgs;
  using AlbumFinishedEventArgs = BRITEVEX.SlotoCards.API.Events.AlbumFinishedEventArgs;
  using AceChallengeCompletedEventArgs = BRITEVEX.SlotoCards.API.Events.AceChallengeCompletedEventArgs;

  public class CollectiblesService : ICollectiblesService, IDisposable {
    /// <summary>
    /// Message type passed to the messenger in Subscribe, so only messages of this type reach
    /// HandleNewMessage.
    /// </summary>
    public const string CollectiblesNotificationMessageType = "collectiblesCardsReceived";

    private const LogCategory CollectiblesLogCategory = LogCategory.Feature | LogCategory.Api;

    private static readonly Logger Log = LogManager.Default.GetLogger("CollectiblesService");

    private readonly Game _game;

    private readonly IFeatureProvider _featureProvider;

    private readonly IBalanceProvider _balanceProvider;

    private readonly ICollectiblesAlbumService _collectiblesAlbumService;

    private readonly CollectiblesModelBuilder _modelBuilder;

    private readonly IUnlockFeatureChecker _unlockFeatureChecker;

    private readonly SlotoCardsSingleFlowLock _flowLock;

    private readonly CollectiblesSettings _settings;

    private readonly IExecutionStrategies _executionStrategies;

    private readonly IRenvatraMessagingService _messagingService;

    private readonly ICollectiblesApi _collectiblesApi;

    private readonly IRemoteAssetsHandler _assetsHandler;

    private readonly ICollectiblesProcessingService _processingService;

    /// <summary>
    /// Ids of messages already processed by OnCollectiblesUpdate, used to drop duplicates; this
    /// class only ever adds to it.
    /// </summary>
    private readonly List<string> _messageIds = new List<string>();

    private IDisposable[] _subscriptionTokens;

    /// <summary>
    /// Messages waiting until subscribers and assets are ready; ProcessEventsCache swaps in a new
    /// list instead of clearing this one.
    /// </summary>
    private List<Message<CollectiblesUpdateInfo>> _messagingEventsCache = new List<Message<CollectiblesUpdateInfo>>();

    /// <summary>
    /// Each event starts with a no-op handler so it can be invoked without null checks;
    /// IsNotifyAvailable relies on that extra element.
    /// </summary>
    private Action<CardsReceivedEventArgs> _cardsReceived = a => { };

    private Action<SetFinishedEventArgs> _cardSetFinished = a => { };

    private Action<AlbumFinishedEventArgs> _albumFinished = a => { };

    private Action<AceChallengeCompletedEventArgs> _aceChalengeFinished = a => { };

    private Action<AlbumModel> _aceChallengeProgressed = a => { };

    private bool _assetsAvailable;

    /// <summary>
    /// One shared result instance returned whenever no gift cards can be reported.
    /// </summary>
    private static readonly OperationResult<CardModel[]> EmptyGiftNotificationResult = new OperationResult<CardModel[]>();

    public CollectiblesService(Game game, CollectiblesSettings settings, IExecutionStrategies executionStrategies,
      IRenvatraMessagingService messagingService, ICollectiblesApi collectiblesApi, IRemoteAssetsHandler assetsHandler,
      IFeatureProvider featureProvider, IBalanceProvider balanceProvider,
      ICollectiblesAlbumService collectiblesAlbumService, CollectiblesModelBuilder collectiblesModelBuilder,
      IUnlockFeatureChecker unlockFeatureChecker,
      SlotoCardsSingleFlowLock flowLock,
      ICollectiblesProcessingService processingService
    ) {
      _game = game;
      _featureProvider = featureProvider;
      _balanceProvider = balanceProvider;
      _collectiblesAlbumService = collectiblesAlbumService;
      _modelBuilder = collectiblesModelBuilder;
      _unlockFeatureChecker = unlockFeatureChecker;
      _flowLock = flowLock;
      _settings = settings;
      _executionStrategies = executionStrategies;
      _messagingService = messagingService;
      _collectiblesApi = collectiblesApi;
      _assetsHandler = assetsHandler;
      _processingService = processingService;

      // Started without awaiting; until it completes, _assetsAvailable stays false and messages
      // are only cached.
      StartWaitResource();
    }

    public event Action<CardsReceivedEventArgs> CardsReceived {
      add {
        _cardsReceived += value;
        // Every new handler retries the cache, which drains only after all five events have a
        // subscriber.
        ProcessEventsCacheInternal();
      }
      remove { _cardsReceived -= value; }
    }

    public event Action<SetFinishedEventArgs> CardSetFinished {
      add {
        _cardSetFinished += value;
        ProcessEventsCacheInternal();
      }
      remove { _cardSetFinished -= value; }
    }

    public event Action<AlbumFinishedEventArgs> AlbumFinished {
      add {
        _albumFinished += value;
        ProcessEventsCacheInternal();
      }
      remove { _albumFinished -= value; }
    }

    public event Action<AceChallengeCompletedEventArgs> AceChalengeFinished {
      add {
        _aceChalengeFinished += value;
        ProcessEventsCacheInternal();
      }
      remove { _aceChalengeFinished -= value; }
    }

    /// <summary> Raised when some of the Ace cards were received. </summary>
    public event Action<AlbumModel> AceChallengeProgressed {
      add {
        _aceChallengeProgressed += value;
        ProcessEventsCacheInternal();
      }
      remove { _aceChallengeProgressed -= value; }
    }

    /// <summary>
    /// Chooses between processing a message immediately and caching it, and gates
    /// ProcessEventsCacheInternal.
    /// </summary>
    public bool IsShowMessageImmediatly { private get; set; }

    public async Task StartWaitResource() {
      // Once the "collectibles_popups" assets are ready, the flag is set first so that the cache
      // drain that follows can pass IsNotifyAvailable.
      await _assetsHandler.Wait("collectibles_popups");
      _assetsAvailable = true;
      ProcessEventsCacheInternal();
    }

    public Task<PaymentBannerModel> GetPaymentBanner(long[] ids) {
      // ReturnOnRecoverableException gets PaymentBannerModel.Empty as the value to return if the
      // request fails recoverably.
      return Exec.AsyncBlock(() => GetPaymentBanners(ids))
        .With(func => _executionStrategies.ReturnOnRecoverableException(func, PaymentBannerModel.Empty))
        .Build();
    }

    private async Task<PaymentBannerModel> GetPaymentBanners(long[] ids) {
      PaymentBannerDto paymentBannersInfo = await _collectiblesApi.GetPaymentBannersInfo(ids);
      return _modelBuilder.BuildPaymentBanners(paymentBannersInfo);
    }

    public Task<PersonalOfferBannerModel> GetPersonalOfferBanner(long[] ids) {
      // Same wrapping as GetPaymentBanner, with PersonalOfferBannerModel.Empty as the fallback.
      return Exec.AsyncBlock(() => GetPersonalOfferBanners(ids))
        .With(func => _executionStrategies.ReturnOnRecoverableException(func, PersonalOfferBannerModel.Empty))
        .Build();
    }

    private async Task<PersonalOfferBannerModel> GetPersonalOfferBanners(long[] ids) {
      PersonalOfferBannerDto personalOfferBanners = await _collectiblesApi.GetPersonalOfferBannersInfo(ids);
      return _modelBuilder.BuildPersonalOfferBanner(personalOfferBanners);
    }

    public Task<PersonalOfferBannerModel> GetPersonalOfferV2Banner(long[] ids) {
      // Same wrapping as GetPersonalOfferBanner, but calls the V2 endpoint and builder.
      return Exec.AsyncBlock(() => GetPersonalOfferV2Banners(ids))
        .With(func => _executionStrategies.ReturnOnRecoverableException(func, PersonalOfferBannerModel.Empty))
        .Build();
    }

    private async Task<PersonalOfferBannerModel> GetPersonalOfferV2Banners(long[] ids) {
      PersonalOfferBannerDto personalOfferV2Banners = await _collectiblesApi.GetPersonalOfferV2BannersInfo(ids);
      return _modelBuilder.BuildPersonalOfferV2Banner(personalOfferV2Banners);
    }

    public async Task Subscribe() {
      IDisposable token =
        await _messagingService.Messenger.Subscribe<CollectiblesUpdateInfo>(HandleNewMessage, CollectiblesNotificationMessageType);

      // Only one subscription is made, held so that Unsubscribe can dispose it.
      _subscriptionTokens = new[] { token };
    }

    private async Task<bool> HandleNewMessage(Message<CollectiblesUpdateInfo> collectiblesUpdateInfo) {
      // The message is ignored (returns false) unless at least one affected album id is below
      // MinimumSupportedAlbum.
      if (!collectiblesUpdateInfo.Payload.affectedAlbums.Any(id => id < SlotoCardsV2Settings.MinimumSupportedAlbum)) {
        return false;
      }

      // Processing state is updated before the message is shown or cached, so cached messages
      // still update it.
      _processingService.UpdateProcessingCardsState(collectiblesUpdateInfo.Payload.cardPayload);

      if (IsShowMessageImmediatly) {
        await OnCollectiblesUpdate(collectiblesUpdateInfo);
      } else {
        await SaveToMessageCache(collectiblesUpdateInfo);
      }

      return true;
    }

    public void Unsubscribe() {
      // Null-conditional because Unsubscribe or Dispose may run before Subscribe has stored any
      // token.
      _subscriptionTokens?.DisposeAll();
    }

    public bool IsFeatureOn {
      get { return true; }
    }

    public bool IsTellMeIndicationOn {
      // IsFeatureOn is always true, so this depends only on the segment flag.
      get { return IsFeatureOn && _featureProvider.IsSegmentIdEnabled(GameFeature.CollectibleCardTellMeNotificationDot); }
    }

    public bool IsFeatureOnAndReady {
      get { return _assetsAvailable; }
    }

    public bool IsGiftingEnabled {
      get { return IsFeatureOnAndReady && _featureProvider.IsSegmentIdEnabled(GameFeature.CollectibleCardGifting); }
    }

    public bool IsFeatureUnlock {
      get { return _unlockFeatureChecker.IsFeatureUnlock(GameFeature.CollectibleCards); }
    }

    public async Task<OperationResult<CardModel[]>> WaitForCardsFromGiftNotification() {
      // Stays the empty result if not connected, if a listed exception is caught, or if the gift
      // message targets a supported newer album.
      var result = EmptyGiftNotificationResult;

      if (_messagingService.IsConnected) {
        // The awaiter stops after _settings.GiftNotificationTimeout and is driven by the game
        // frame pulse.
        var awaiter = new CollectiblesGiftNotifyAwaiter(_messagingService, _settings.GiftNotificationTimeout, _game.FramePulse);

        try {
          CollectiblesUpdateInfo messagePayload = await awaiter.WaitForCardGiftInfo();

          // Opposite test to HandleNewMessage: any album id at or above MinimumSupportedAlbum
          // sends back the empty result.
          if (messagePayload.affectedAlbums.Any(a => a >= SlotoCardsV2Settings.MinimumSupportedAlbum)) {
            return result;
          }

          AlbumModel[] albums = await _collectiblesAlbumService.GetAlbums(messagePayload.affectedAlbums, SlotoCardModelFullness.Full);

          // showCardsPopup is false, so no card or ace events are raised here; set and album
          // bonuses are still credited and their events raised. "n" is passed as the message id.
          await ProcessCollectiblesUpdate(albums, messagePayload, false, "n");

          result = new OperationResult<CardModel[]>(GetCheckedCards(albums, messagePayload.cardPayload.cards));
        } catch (Exception e) when (e is OperationCanceledException || e is MessagingException || e is TimeoutException) {
          Log.Error("Awaiting for GIFT collectibles message failed.", e);
        }
      }

      return result;
    }

    private void ProcessAceFinished(AlbumModel[] albums, CompletedCardTypes info) {
      AlbumModel albumModel = FindAlbumInAlbums(albums, info.albumId);

      if (albumModel == null) {
        return;
      }

      // The event is raised on the game thread via MarshalAsync; the album was found on the
      // calling thread.
      _game.Platform.GameThreadEnvironment.MarshalAsync(() => {
        _aceChalengeFinished(new AceChallengeCompletedEventArgs(albumModel));
      });
    }

    private void ProcessSetFinished(AlbumModel[] albums, SetCompleteInfo info) {
      // A set id absent from the fetched albums skips both the bonus and the event.
      SetModel setModel = FindSetInAlbums(albums, info.setId);

      if (setModel == null) {
        return;
      }

      // The bonus is added on the calling thread before the event is queued, e.g. RealBalance 1000
      // with bonusValue 250 becomes 1250.
      _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + info.bonusValue, info.bonusValue);

      _game.Platform.GameThreadEnvironment.MarshalAsync(() => { _cardSetFinished(new SetFinishedEventArgs(setModel, info)); });
    }

    private void ProcessAlbumFinished(AlbumModel[] albums, AlbumCompleteInfo info) {
      AlbumModel albumModel = FindAlbumInAlbums(albums, info.albumId);

      if (albumModel == null) {
        return;
      }

      // Same crediting as for sets: the album bonus is added to the real balance before
      // AlbumFinished is queued on the game thread.
      _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + info.bonusValue, info.bonusValue);

      _game.Platform.GameThreadEnvironment.MarshalAsync(() => { _albumFinished(new AlbumFinishedEventArgs(albumModel, info)); });
    }

    /// <summary>
    /// Maps card ids to the card models found in the albums, in the same order, and changes those
    /// models in place for the popup.
    /// </summary>
    private static CardModel[] GetCheckedCards(AlbumModel[] albums, int[] cardsToCheck) {
      if (cardsToCheck == null || cardsToCheck.Length == 0) {
        Log.Error(CollectiblesLogCategory, "There is no card in messaging event");

        return Array<CardModel>.Empty;
      }

      // A single unknown id discards the whole result, so callers get either every requested card
      // or none.
      var result = new CardModel[cardsToCheck.Length];

      for (var i = 0; i < cardsToCheck.Length; i++) {
        result[i] = FindCardInAlbums(albums, cardsToCheck[i]);

        if (result[i] == null) {
          Log.Info(CollectiblesLogCategory, "Card has an invalid id");
          return Array<CardModel>.Empty;
        }

        // Because passed cards info to popup state is applied in model related to popup.
        // It means that already checked card is applied only with available state.
        // the other changed states (like isNew) are not applied and can't be zeroed in this popup.
        // Therefore zero state for further comparisons.
        result[i].IsAvailable = true;

        // A duplicate loses its new flag; e.g. a card with Count 3 and IsNew true ends with IsNew
        // false and Count 1, while a Count 1 card keeps its IsNew.
        if (result[i].Count > 1) {
          result[i].IsNew = false;
        }

        result[i].Count = 1;
      }

      return result;
    }

    private void ProcessCardsReceived(AlbumModel[] albums, CardsReceivedInfo info, String triggerType, bool autoClose, string messageId) {
      CardModel[] cardModels = GetCheckedCards(albums, info.cards);
      // An empty array from GetCheckedCards (no ids or an unknown id) means no processing update
      // and no CardsReceived event.
      if (cardModels.Length != 0) {
        // send this card into list for processing
        _processingService.UpdateProcessedCardsState(info);

        // Ids are copied into an array here so the game-thread handler gets a fixed list.
        var affectedAlbumIds = albums.Select(album => album.Id).ToArray();

        _game.Platform.GameThreadEnvironment.MarshalAsync(() => {
          _cardsReceived(new CardsReceivedEventArgs(cardModels, info, triggerType, autoClose, messageId, affectedAlbumIds));
        });
      }
    }

    private async void ProcessEventsCacheInternal() {
      // Returns when IsShowMessageImmediatly is unset, so event subscriptions and asset readiness
      // then never drain the cache.
      if (!IsShowMessageImmediatly) {
        // condition fallback - because of compatibility with lobbies which not supports such functionality.
        // they should ignore it as soon as possible.
        return;
      }

      // Called from async void, so an exception from ProcessEventsCache is not returned to the
      // caller.
      await ProcessEventsCache();
    }

    /// <summary>
    ///   Process cards received events put into cache when there was no sub to IsShowMessageImmediatly.
    /// </summary>
    public async Task ProcessEventsCache() {
      // Without all subscribers and assets the cache stays untouched.
      if (!IsNotifyAvailable) {
        return;
      }

      // The cache is swapped before taking the lock, so messages arriving or re-cached during the
      // drain go into the new list instead of the one being iterated.
      List<Message<CollectiblesUpdateInfo>> clonedCache = _messagingEventsCache;
      _messagingEventsCache = new List<Message<CollectiblesUpdateInfo>>();

      Log.Debug(CollectiblesLogCategory, $"Start process events cache. Count = {clonedCache.Count}. Hash = {clonedCache.GetHashCode()}");

      // Holding the shared flow lock runs the cached messages one by one, without overlapping
      // other flows that take the same lock.
      using (await _flowLock.Lock.LockAsync()) {
        foreach (Message<CollectiblesUpdateInfo> message in clonedCache) {
          await OnCollectiblesUpdate(message);
        }
      }

      Log.Debug(CollectiblesLogCategory, $"Finish process events cache. Hash = {clonedCache.GetHashCode()}");
    }

    private async Task OnCollectiblesUpdate(Message<CollectiblesUpdateInfo> collectiblesUpdateInfo) {
      // Messages received while the feature is locked are dropped, not cached.
      if (!IsFeatureUnlock) {
        return;
      }

      // process all messages except gift
      if (collectiblesUpdateInfo.Payload.triggerType == "GIFT") {
        return;
      }

      // The id is recorded only after albums load, so a message that is cached again below is not
      // treated as a duplicate when it is replayed.
      if (_messageIds.Contains(collectiblesUpdateInfo.MessageId)) {
        Log.Info("Received duplicate message - " + collectiblesUpdateInfo.MessageId);
        return;
      }

      if (!IsNotifyAvailable) {
        await SaveToMessageCache(collectiblesUpdateInfo);

        return;
      }

      // Subscribers may be removed while the albums are loading, hence the second
      // IsNotifyAvailable check below.
      AlbumModel[] albums = await _collectiblesAlbumService.GetAlbums(collectiblesUpdateInfo.Payload.affectedAlbums, SlotoCardModelFullness.Full);

      if (!IsNotifyAvailable) {
        await SaveToMessageCache(collectiblesUpdateInfo);

        return;
      }

      _messageIds.Add(collectiblesUpdateInfo.MessageId);
      await ProcessCollectiblesUpdate(albums, collectiblesUpdateInfo.Payload, true, collectiblesUpdateInfo.MessageId);
    }

    private Task SaveToMessageCache(Message<CollectiblesUpdateInfo> collectiblesUpdateInfo) {
      // Appends to whichever list is current, which during a drain is the new one.
      _messagingEventsCache.Add(collectiblesUpdateInfo);
      Log.Debug(CollectiblesLogCategory, "In the cards event cache was added a new event");

      return TaskUtils.CompletedTask;
    }

    private bool IsNotifyAvailable {
      get {
        // each delegate starts with an empty handler as the first element of its invocation list,
        // so a real subscriber is present only when the list holds more than one element.
        var albumFinishedAvailable = _cardsReceived.GetInvocationList().Length > 1
                                     && _cardSetFinished.GetInvocationList().Length > 1
                                     && _albumFinished.GetInvocationList().Length > 1;
        // The ace events are checked separately, but both must also have a real subscriber.
        Delegate[] aceDel = _aceChalengeFinished.GetInvocationList();
        Delegate[] aceProgressDel = _aceChallengeProgressed.GetInvocationList();
        var aceAvailable = aceDel.Length > 1 && aceProgressDel.Length > 1;

        return _assetsAvailable && albumFinishedAvailable && aceAvailable;
      }
    }

    private Task ProcessCollectiblesUpdate(AlbumModel[] albums, CollectiblesUpdateInfo collectiblesUpdateInfo,
      bool showCardsPopup, string messageId) {
      Log.Debug(CollectiblesLogCategory, "Collectibles received event from messaging");

      // Without assets the update is dropped: no events and no bonus credit.
      if (!_assetsAvailable) {
        Log.Debug(CollectiblesLogCategory, "Assets are not ready. Skip UI");
        return TaskUtils.CompletedTask;
      }

      Log.Debug(CollectiblesLogCategory, "Start processing event");
      SetCompleteInfo[] setPayloads = collectiblesUpdateInfo.setPayloads;
      AlbumCompleteInfo[] albumPayloads = collectiblesUpdateInfo.albumPayloads;
      CompletedCardTypes[] completedCardTypes = collectiblesUpdateInfo.completedCardTypes;

      bool hasSetPayloads = !setPayloads.IsNullOrEmpty();
      bool hasAlbumPayloads = !albumPayloads.IsNullOrEmpty();

      var aceCompleted = false;
      if (completedCardTypes != null) {
        aceCompleted = completedCardTypes.Any(card => card.cardType == "ACE");
      }

      if (showCardsPopup) {
        // When a set or album is also completed, the cards event is flagged to close by itself,
        // passed as autoClose.
        bool hasNotOnlyOneCard = hasSetPayloads || hasAlbumPayloads;

        ProcessCardsReceived(albums, collectiblesUpdateInfo.cardPayload, collectiblesUpdateInfo.triggerType, hasNotOnlyOneCard, messageId);

        // A completed ace challenge replaces the progress event; both are never raised for one
        // message.
        if (aceCompleted) {
          Log.Debug(CollectiblesLogCategory, "Ace challenge is finished.");

          // ace challenge is completed, finish challenge.
          completedCardTypes.Where(info => info.cardType == "ACE")
            .Each(cardType => ProcessAceFinished(albums, cardType));
        } else {
          HandleAceProgressIfAvailable(albums, collectiblesUpdateInfo);
        }
      }

      // Runs whether or not the popup is shown, so the gift path also credits bonuses.
      if (hasSetPayloads) {
        setPayloads.Each(set => ProcessSetFinished(albums, set));
      }

      if (hasAlbumPayloads) {
        albumPayloads.Each(album => ProcessAlbumFinished(albums, album));
      }

      Log.Debug(CollectiblesLogCategory, "Event processing complete");
      return TaskUtils.CompletedTask;
    }

    private void HandleAceProgressIfAvailable(AlbumModel[] albums, CollectiblesUpdateInfo collectiblesUpdateInfo) {
      // Looks for the album holding a newly received ace card; AlbumModel.Empty means no progress
      // event.
      AlbumModel albumWithAceCard =
        GetAlbumWithNewAceCard(albums, collectiblesUpdateInfo.cardPayload.newCards);

      if (!albumWithAceCard.IsEmpty) {
        Log.Debug(CollectiblesLogCategory, "Ace challenge in progress.");
        _game.Platform.GameThreadEnvironment.MarshalAsync(() => _aceChallengeProgressed(albumWithAceCard));
      }
    }

    private AlbumModel GetAlbumWithNewAceCard(AlbumModel[] albums, int[] newCardIds) {
      // The highest card id is tried first; e.g. new cards [5, 12] check 12, then 5, and the first
      // album holding an ace with that id wins.
      foreach (var cardId in newCardIds.OrderByDescending(id => id)) {
        foreach (var album in albums) {
          CardModel card = album.FindCard(cardId);
          if (card != null && card.IsAceCard) {
            return album;
          }
        }
      }

      return AlbumModel.Empty;
    }

    /// <summary>
    /// Linear search across albums; the first album containing the id wins, and null means no album
    /// has it.
    /// </summary>
    public static CardModel FindCardInAlbums(AlbumModel[] albums, int cardId) {
      foreach (AlbumModel album in albums) {
        CardModel result = album.FindCard(cardId);

        if (result != null) {
          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Like FindCardInAlbums but for set ids; null when no album contains the set.
    /// </summary>
    private static SetModel FindSetInAlbums(AlbumModel[] albums, int setId) {
      foreach (AlbumModel album in albums) {
        SetModel result = album.FindSet(setId);

        if (result != null) {
          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Matches album ids directly; null makes the finished handlers skip bonus and event.
    /// </summary>
    private static AlbumModel FindAlbumInAlbums(AlbumModel[] albums, int albumId) {
      foreach (AlbumModel album in albums) {
        if (album.Id == albumId) {
          return album;
        }
      }

      return null;
    }

    public void Dispose() {
      Unsubscribe();
    }

    public async Task<AllPackagesInfoModel> GetPackagesInfo(string[] ids) {
      // Recoverable failures yield AllPackagesInfoDto.Empty, which is still passed to the model
      // builder.
      AllPackagesInfoDto infoDto = await Exec.AsyncBlock(() => _collectiblesApi.GetPackagesInfo(ids))
        .With(func => _executionStrategies.ReturnOnRecoverableException(func, AllPackagesInfoDto.Empty))
        .Build();

      return _modelBuilder.BuildAllPackagesInfoModel(infoDto);
    }

    public Task<long[]> GetAceCardMachinesInfo() {
      // Recoverable failures return an empty id array instead of throwing.
      return Exec.AsyncBlock(() => _collectiblesApi.GetAceCardMachinesInfo())
        .With(func => _executionStrategies.ReturnOnRecoverableException(func, Array<long>.Empty))
        .Build();
    }
  }
}
