/*
 * Supplies lobby banner posters built from user messages. It caches the banner list from the user
 * messages repository and raises BannersUpdated whenever that list changes. GetPostersByGroupId
 * filters the cache by group and by per-action display checks. GetPosterModels then creates a view
 * for each remaining poster from a registered ILobbyBannerProvider, a personal offer banner view
 * or a web image banner. It starts all initializations and collects the successful ones, up to
 * maxCount, as PosterModels. Failed and surplus views are disposed, and on cancellation every view
 * stored so far is disposed before the cancellation exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Src.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using BRITEVEX.Analytics;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.ChoosePromo.API.Api;
using BRITEVEX.ChoosePromo.API.Dto;
using System.Linq;
using BRITEVEX.EventBusExtensions.Commands;
using SYDENOR.Common.Utils;
using BRITEVEX.InApp.API;
using SYDENOR.Common.View;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;

namespace BRITEVEX.Arena.Arena.Banner
{
    using Game = Evtero.Game;
    public class LobbyBannerPostersProvider : IDisposable
    {
        private const string PersonalOfferBannerTag = "PersonalOfferBanner";

        private readonly Game _game;
        private readonly WebImageLoader _imageLoader;
        private readonly RenvatraAnalytics _analytics;
        private readonly IGamesProvider _gamesProvider;
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly IAppSettings _appSettings;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IUIFactory _uiFactory;
        private readonly IChoosePromoApi _choosePromoApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly Lazy<IPersonalOffersService> _personalOffersService;
        /// <summary>
        /// Last banner array taken from the repository. It starts empty and is replaced only when a
        /// repository update differs from it.
        /// </summary>
        private UserMessageModel[] _posters;

        private static readonly Logger Log =
            LogManager.Default.GetLogger(typeof(LobbyBannerPostersProvider).Name);

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action BannersUpdated = () => { };
        private readonly IEnumerable<ILobbyBannerProvider> _bannerProviders;
        private readonly GenericCommandProxy _commandProxy;

        public LobbyBannerPostersProvider(
            Game game,
            WebImageLoader imageLoader,
            RenvatraAnalytics analytics,
            IGamesProvider gamesProvider,
            IUserMessagesRepository userMessagesRepository,
            IAppSettings appSettings,
            IRemoteAssetsHandler remoteAssetsHandler,
            IUIFactory uiFactory,
            IChoosePromoApi choosePromoApi,
            IExecutionStrategies executionStrategies,
            Lazy<IPersonalOffersService> personalOffersService,
            IEnumerable<ILobbyBannerProvider> bannerProviders,
            GenericCommandProxy commandProxy)
        {
            _posters = Array<UserMessageModel>.Empty;
            _game = game;
            _imageLoader = imageLoader;
            _analytics = analytics;
            _gamesProvider = gamesProvider;
            _userMessagesRepository = userMessagesRepository;
            _appSettings = appSettings;
            _remoteAssetsHandler = remoteAssetsHandler;
            _uiFactory = uiFactory;
            _choosePromoApi = choosePromoApi;
            _executionStrategies = executionStrategies;
            _personalOffersService = personalOffersService;
            // Subscribed here and removed in Dispose. Until Dispose runs, the repository's event
            // keeps a reference to this provider.
            _userMessagesRepository.UserMessagesUpdated += UserMessagesUpdated;
            _bannerProviders = bannerProviders;
            _commandProxy = commandProxy;
        }

        public void Dispose()
        {
            _userMessagesRepository.UserMessagesUpdated -= UserMessagesUpdated;
        }

        private void UserMessagesUpdated(IUserMessagesRepository repository)
        {
            // Lists that IsEqual reports as unchanged are ignored, so BannersUpdated fires only
            // when the content differs.
            if (_posters.IsEqual(repository.Banners))
            {
                Log.Info("Ignore banners update");
                return;
            }

            _posters = repository.Banners;
            BannersUpdated();
        }

        public async Task<List<PosterModel>> GetPostersByGroupId(int groupId, int maxCount,
            CancellationToken token)
        {
            // Expected to be called on the main thread, as the Guard call requires.
            Guard.EnsureThread(Guard.ThreadType.Main);

            var posters = new List<UserMessageModel>();

            // foreach reads the field once. A repository update during one of the awaits replaces
            // _posters but not the array being enumerated.
            foreach (var poster in _posters)
            {
                if (poster.Data.Group != groupId)
                {
                    continue;
                }

                // The display check is awaited before the token is tested. After cancellation, the
                // remaining posters are still checked, but none are added.
                if (await CheckShowingAbility(poster) && !token.IsCancellationRequested)
                {
                    posters.Add(poster);
                }
            }

            return await GetPosterModels(posters.ToArray(), maxCount, token);
        }

        /// <summary>
        /// If any banner provider accepts the message, the message can be shown and the action
        /// checks below are skipped. Otherwise the message action decides.
        /// </summary>
        private async Task<bool> CheckShowingAbility(UserMessageModel message)
        {
            foreach (var bannerProvider in _bannerProviders)
            {
                if (await bannerProvider.CanProvideBanner(message))
                {
                    return true;
                }
            }
            switch (message.Data.Action)
            {
                case MessageAction.Poll:
                {
                    // Polls the player has already voted on are hidden. When GetPollInfo falls
                    // back to its default config, hasVoted keeps its default false, so the poll is
                    // shown.
                    var poll = await GetPollInfo(message.Data.PollId).ConfigureAwait(false);
                    return !poll.hasVoted;
                }
                case MessageAction.MessagePersonalOffer:
                {
                    var offer = _personalOffersService.Value.ActiveOffer;
                    // Only an unexpired Bump offer can be shown. The Lazy service is created the
                    // first time this case is reached.
                    return offer.OfferTypeId == PersonalOfferType.Bump && !offer.HasExpired;
                }
                case MessageAction.HidePayment:
                {
                    // Asks the XHunt module through the command proxy. The message is shown only
                    // when that check returns false.
                    var xHuntEnabled = await _commandProxy.Execute<bool, Unit>("BRITEVEX.XHunt", "CheckHidePayment", Unit.Nothing);
                    return !xHuntEnabled;
                }
                default:
                    return true;
            }
        }

        private Task<PollConfigDto> GetPollInfo(string pollId)
        {
            // A recoverable exception from GetPoll yields a poll config with no choices and empty
            // data instead of failing the whole poster query.
            return Exec.AsyncBlock(() => _choosePromoApi.GetPoll(pollId))
                        .With(func => _executionStrategies
                            .ReturnOnRecoverableException(
                                func, new PollConfigDto { choices = Array<ChoiceVariantDto>.Empty, data = new PollConfigDataDto() }))
                        .Build();
        }

        /// <summary>
        /// Works in two passes. The first pass creates a view per poster and starts its InitBanner
        /// task without awaiting it, so the initializations overlap. The second pass awaits those
        /// tasks in poster order and builds the models.
        /// </summary>
        private async Task<List<PosterModel>> GetPosterModels(UserMessageModel[] posters, int maxCount, CancellationToken token)
        {
            // Null or empty input returns an empty list without checking the token.
            if (posters.IsNullOrEmpty())
            {
                return new List<PosterModel>(0);
            }

            var count = posters.Length;
            // Both maps are keyed by poster Id. A poster with no entry in sceneObjects never got a
            // view.
            var sceneObjects = new Dictionary<long, ILobbyBanner>(count);
            var tasks = new Dictionary<long, Task<bool>>(count);

            foreach (var poster in posters)
            {
                var posterIsHandled = false;
                
                // The first provider that accepts the poster creates its view, and later providers
                // are not asked.
                foreach (var bannerProvider in _bannerProviders)
                {
                    if (await bannerProvider.CanProvideBanner(poster))
                    {
                        var banner = await bannerProvider.CreateBanner(poster);
                    
                        // A view created after cancellation is disposed at once. The inner break
                        // leaves posterIsHandled false, so the outer check below then stops the
                        // whole pass.
                        if (token.IsCancellationRequested)
                        {
                            banner.Dispose();
                            break;
                        }

                        sceneObjects[poster.Id] = banner;
                        tasks[poster.Id] = banner.InitBanner(poster, token);
                        posterIsHandled = true;
                        break;
                    }
                }

                if (!posterIsHandled)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    if (MessageAction.MessagePersonalOffer == poster.Data.Action)
                    {
                        // The personal offer banner needs the remote asset tagged
                        // PersonalOfferBanner. The request starts before the cancellation check
                        // and is awaited after it.
                        var personalOfferBannerTask = _remoteAssetsHandler.RequestAndWait(PersonalOfferBannerTag, token);

                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        // If the asset is not available, the poster is skipped without a view, and
                        // the second pass logs a warning for it.
                        if (!await personalOfferBannerTask)
                        {
                            continue;
                        }

                        var personalOfferBanner = await _uiFactory.CreateAndInitializeAsync<PersonalOfferBannerView>(token);

                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        sceneObjects[poster.Id] = personalOfferBanner;
                        tasks[poster.Id] = personalOfferBanner.InitBanner(poster, token);
                    }
                    else
                    {
                        // Posters that no provider handles and that are not personal offers fall
                        // back to a web image banner.
                        var banner = new WebImageBanner(_game, _imageLoader);
                        sceneObjects[poster.Id] = banner;
                        tasks[poster.Id] = banner.InitBanner(poster, token);
                    }
                }
            }

            var models = new List<PosterModel>(count);

            foreach (var poster in posters)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (!sceneObjects.ContainsKey(poster.Id))
                {
                    Log.Warn("Poster don't have assigned view");
                    continue;
                }

                // Awaits each InitBanner in order. If a task throws, the method ends with that
                // exception.
                var init = await tasks[poster.Id];
                if (init)
                {
                    // Initialized views beyond maxCount are disposed. For example, with maxCount 2
                    // and four successful posters, the first two in poster order become models and
                    // the other two are disposed.
                    if (models.Count >= maxCount)
                    {
                        sceneObjects[poster.Id].Dispose();
                        continue;
                    }

                    var model = new PosterModel(sceneObjects[poster.Id], poster);
                    UpdateMachineData(model);
                    models.Add(model);
                }
                else
                {
                    // A failed initialization logs an impression-fail analytics event under the
                    // lobby_banner funnel, and its view is disposed.
                    PosterLoadFailed(poster);
                    sceneObjects[poster.Id].Dispose();
                }
            }

            // If cancellation happened at any point, every view in the map is disposed, including
            // those already in models. The OperationCanceledException is then rethrown, so the
            // caller gets no partial list.
            try
            {
                token.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException)
            {
                foreach (var poster in posters)
                {
                    if (sceneObjects.ContainsKey(poster.Id))
                    {
                        sceneObjects[poster.Id].Dispose();
                    }
                }

                throw;
            }

            return models;
        }

        private void PosterLoadFailed(UserMessageModel userMessage)
        {
            var imageFailEvent = InAppEvents.InAppImpressionFailEvent(userMessage,
                _appSettings.LastConnectedNetworkStatus.Type);
            var analyticEvent = _analytics.CreateEventBuilder(imageFailEvent)
               .ApplyFunnel("lobby_banner").Build();

            _analytics.LogEvent(analyticEvent);
        }

        private void UpdateMachineData(PosterModel posterModel)
        {
            var pokerMessageData = posterModel.Poster.Data;
            if (pokerMessageData.Action != MessageAction.MachineOpen)
            {
                return;
            }

            int machineId;
            // Only MachineOpen posters whose action data parses as an int and whose
            // ShowGameIndication is set get a game model. For example, ActionData 42 looks up game
            // 42 in the games repository.
            if (int.TryParse(pokerMessageData.ActionData, out machineId)
                 && pokerMessageData.ShowGameIndication)
            {
                var machine = _gamesProvider.GamesRepository.GetById(machineId);
                posterModel.GameModel = machine;
            }
        }
    }
}
