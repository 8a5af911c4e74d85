/*
 * Goes through the queued deeplinks in DeeplinkingService when the controller starts. Each link is
 * sent by its runtime type to a matching Process overload. That overload runs a command from the
 * CommandFactory, sends a request over the event bus, or hands off to the popup processor. Coupon
 * and gift links can call Complete early with a result that asks for free spins, gems or the gifts
 * screen. OnStart always calls Complete with DeeplinkResult.Default once ProcessLinks finishes or
 * throws. A link reached after StopToken is cancelled is answered with false and is not handled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Events;
using Core.Utils;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Views;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.CouponService;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.SlotoCards.Command;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.Arena.Contracts;
using Evtero;
using BRITEVEX.PlayerProfile.API;
using Evtero.Threading;
using BRITEVEX.Clans.Arena.Commands.Params;
using Core;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    using UIFactory = SYDENOR.Common.View.UIFactory;

    public class DeeplinkingProcessorController:ControllerWithResultBase<DeeplinkResult>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DeeplinkingProcessorController");
        private readonly SlotsGame _game;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IGiftApi _giftApi;
        /// <summary>
        /// Wraps the gifts lookup so that a recoverable exception yields false instead of
        /// propagating.
        /// </summary>
        private readonly ExecutionStrategies _executionStrategies;
        private readonly IUserBonusService _userBonusService;
        /// <summary>
        /// Supplies the last collected coupon token, the system-to-user coupon types and the token
        /// template used by the coupon checks.
        /// </summary>
        private readonly CouponSettings _couponSettings;
        private readonly IOpenPopupDeeplinkProcessor _openPopupDeeplinkProcessor;
        private readonly GenericCommandProxy _genericCommandProxy;
        private readonly IEventBusPublisher _eventBusPublisher;

        /// <summary>
        /// True when the session's login mode cannot collect coupons; gift links then run
        /// ConnectToSocialNetworkCommand instead of opening gifts. It is virtual, so a subclass can
        /// change the rule.
        /// </summary>
        protected virtual bool DisabledForCurrentLoginMode
        {
            get
            {
                return !_gameSession.LoginMode.SupportsCouponCollect;
            }
        }

        /// <summary>
        /// Only stores dependencies; no work happens until OnStart.
        /// </summary>
        public DeeplinkingProcessorController(SlotsGame game, DeeplinkingService deeplinkingService,CommandFactory commandFactory,
            GameSession gameSession, UIFactory uiFactory, IOverlayFactory overlayFactory, IGiftApi giftApi,
            ExecutionStrategies executionStrategies, IUserBonusService userBonusService, CouponSettings couponSettings,
            IOpenPopupDeeplinkProcessor openPopupDeeplinkProcessor, GenericCommandProxy genericCommandProxy, IEventBusPublisher eventBusPublisher)
        {
            _game = game;
            _deeplinkingService = deeplinkingService;
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _giftApi = giftApi;
            _executionStrategies = executionStrategies;
            _userBonusService = userBonusService;
            _couponSettings = couponSettings;
            _openPopupDeeplinkProcessor = openPopupDeeplinkProcessor;
            _genericCommandProxy = genericCommandProxy;
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Hands ProcessDeeplink to the service as the handler for each link and waits for the
        /// service's task. The finally block completes the controller with the default result even
        /// if ProcessLinks throws. Any Process overload that already called Complete with a
        /// specific result ran before this point.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                await _deeplinkingService.ProcessLinks(ProcessDeeplink);
            }
            finally
            {
                Complete(DeeplinkResult.Default);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Type checks run in a fixed order and the first match wins, so a subclass of a listed
        /// type goes to that type's overload. A link of any other type, or a null link, matches
        /// nothing and throws NotSupportedException.
        /// </summary>
        private Task<bool> ProcessDeeplink(DeeplinkBase deeplink)
        {
            if (StopToken.IsCancellationRequested)
            {
                return Task.FromResult(false);
            }

            if (deeplink is CouponDeeplink)
            {
                return Process(deeplink as CouponDeeplink);
            }

            if (deeplink is OpenGiftsDeeplink)
            {
                return Process(deeplink as OpenGiftsDeeplink);
            }

            if (deeplink is OpenPopupDeeplink)
            {
                return Process(deeplink as OpenPopupDeeplink);
            }
            if (deeplink is OneConnectDeeplink)
            {
                return Process(deeplink as OneConnectDeeplink);
            }
            if (deeplink is JoinClanDeeplink)
            {
                return Process(deeplink as JoinClanDeeplink);
            }
            if (deeplink is SlotoClubDeeplink)
            {
                return Process(deeplink as SlotoClubDeeplink);
            }
            if (deeplink is SlotoQuestDeeplink)
            {
                return Process(deeplink as SlotoQuestDeeplink);
            }
            if (deeplink is AuctionsDeeplink)
            {
                return Process(deeplink as AuctionsDeeplink);
            }
            if (deeplink is DashesDeeplink)
            {
                return Process(deeplink as DashesDeeplink);
            }
            if (deeplink is SagaMapDeeplink)
            {
                return Process(deeplink as SagaMapDeeplink);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Publishes OpenAdventureMap on the SM.Adventures channel and reports true at once;
        /// nothing is awaited.
        /// </summary>
        private Task<bool> Process(SlotoQuestDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Open SlotoQuest from deeplink");
            _eventBusPublisher.PublishSimple("SM.Adventures", "OpenAdventureMap");
            return Task.FromResult(true);
        }


        /// <summary>
        /// Runs OpenSlotoClubArenaCommand for the Arena page under this controller and reports true
        /// after the command's task completes.
        /// </summary>
        private async Task<bool> Process(SlotoClubDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Open SlotoClub from deeplink");
            await _commandFactory.Get<OpenSlotoClubArenaCommand>().Execute(this, SlotoClubArenaPage.Arena);
            return true;
        }

        private async Task<bool> Process(JoinClanDeeplink deeplink)
        {
            // Passes this controller along with the clan id through the generic proxy; true is
            // returned once the proxy's task completes.
            await _genericCommandProxy.Execute("SM.Clan", "JoinClanDeeplinkProccesing", new JoinClanDeeplinkParams
            {
                Controller = this,
                ClanId = deeplink.ClanId
            });
            return true;
        }

        /// <summary>
        /// The target lookup happens in IOpenPopupDeeplinkProcessor, and its bool is returned
        /// unchanged, so an unknown target yields false.
        /// </summary>
        private Task<bool> Process(OpenPopupDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Process navigation from deeplink");
            return _openPopupDeeplinkProcessor.ProcessOpenPopupDeeplink(deeplink, this);
        }

        private async Task<bool> Process(CouponDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Process coupon from deeplink");

            // A link whose token equals LastCollectedCouponToken is skipped and reported as false,
            // so the same coupon is not collected twice.
            if (_couponSettings.LastCollectedCouponToken.HasValue && _couponSettings.LastCollectedCouponToken.Value == deeplink.CouponToken)
            {
                Log.Info(LogCategory.Feature, "Coupon " + deeplink.CouponToken + " already collected in previous login mode");
                return false;
            }

            // When the login mode has SupportsFbConnect, a coupon that is not a system-to-user
            // type goes through ConnectToSocialNetworkCommand instead. That command's bool becomes
            // the result, and the coupon is not collected on this path.
            if (_gameSession.LoginMode.SupportsFbConnect && !IsSystemToUser(deeplink.CouponToken))
            {
                return await _commandFactory.Get<ConnectToSocialNetworkCommand>().Execute(this, true);
            }

            // Only the FreeSpins and Gems outcomes complete the controller early with an amount.
            // Any other outcome still returns true and leaves the result to the finally block in
            // OnStart.
            var result = await _commandFactory.Get<CollectCouponFlowCommand>().Execute(this, deeplink.CouponToken);
            if (result.Result == CollectCouponCommand.Result.FreeSpins)
            {
                Complete(new DeeplinkResult
                {
                    Type = DeeplinkResultType.CollectFreeSpins,
                    FreeSpinsAmount = result.FreeSpinsAmount
                });
            }
            else if (result.Result == CollectCouponCommand.Result.Gems)
            {
                Complete(new DeeplinkResult
                {
                    Type = DeeplinkResultType.CollectGems,
                    GemsAmount = result.SecondCurrencyAmount
                });
            }

            return true;
        }

        /// <summary>
        /// Formats TokenTypeTemplate with each configured type and tests whether the token contains
        /// that text. Example: template "-{0}-" and type "sys" give "-sys-", which "abc-sys-42"
        /// contains, so the result is true. An empty type list gives false.
        /// </summary>
        private bool IsSystemToUser(string couponToken)
        {
            return _couponSettings.SystemToUserCouponTypes.Any(t => couponToken.Contains(string.Format(_couponSettings.TokenTypeTemplate, t)));
        }

        private async Task<bool> Process(OpenGiftsDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Open gift from deeplink");

            // Login modes without coupon collection go to ConnectToSocialNetworkCommand, and gifts
            // are not checked.
            if (DisabledForCurrentLoginMode)
            {
                return await _commandFactory.Get<ConnectToSocialNetworkCommand>().Execute(this, true);
            }
            else
            {
                // A pending SendGift bonus is enough to open gifts without calling the gift API.
                if (_userBonusService.GetBonuses(BonusTypeId.SendGift).Any())
                {
                    Complete(new DeeplinkResult { Type = DeeplinkResultType.OpenGifts });
                }
                else
                {
                    // Otherwise the gifts are fetched fresh. The execution strategy turns a
                    // recoverable exception into false, so a failed fetch leads to
                    // AlreadyCollectedPopup. ConfigureAwait(false) lets the code after this resume
                    // off the game thread.
                    if (await Exec.AsyncBlock(CheckGiftsUnsafe).With(func => _executionStrategies.ReturnOnRecoverableException(func, false)).Build().ConfigureAwait(false))
                    {
                        Complete(new DeeplinkResult { Type = DeeplinkResultType.OpenGifts });
                    }
                    else
                    {
                        // Returns to the game thread environment before building the popup,
                        // because the ConfigureAwait(false) above may have resumed on another
                        // thread.
                        await SwitchContext.To(_game.GameThreadEnvironment, false);
                        await this.CreateAndShowPopup<Unit, AbstractNode>(_overlayFactory,
                            () => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>(), ViewContext);
                        Complete(DeeplinkResult.Default);
                    }
                }
            }

            // Each branch that does not connect reports true, including the one that only showed
            // AlreadyCollectedPopup.
            return true;
        }
        
        private Task<bool> Process(OneConnectDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Process OneConnect the reset password from deeplink");

            // The command's task is not awaited, and false is returned at once whatever the
            // command does.
            _commandFactory.Get<ProcessOneConnectDeeplinkCommand>().Execute(this);
            return Task.FromResult(false);
        }

        private async Task<bool> Process(AuctionsDeeplink deeplink)
        {
            // Sends the deeplink object itself as the payload of the Auctions OpenMainScreen
            // request, passing StopToken; reports true after the request task completes.
            await _eventBusPublisher.PublishRequestWithoutResponseSafe("Auctions", "OpenMainScreen", deeplink, StopToken);
            return true;
        }

        private async Task<bool> Process(DashesDeeplink deeplink)
        {
            // The request carries only the current ViewContext id.
            var data = new OpenInfoData
            {
                ViewContextId = ViewContext.Id
            };

            await _eventBusPublisher.PublishRequestWithoutResponseSafe("SM.Dashes.Bar", "OpenInfo", data, StopToken);
            return true;
        }
        
        private async Task<bool> Process(SagaMapDeeplink deeplink)
        {
            // Asks specifically for the map page, tied to the current ViewContext id.
            var data = new SagaNavigationParameters
            {
                NavigationType = SagaNavigationType.MapPage,
                ViewContextId = ViewContext.Id
            };
            
            await _eventBusPublisher.PublishRequestWithoutResponseSafe("SM.Saga", "OpenSagaScreen", data, StopToken);
            return true;
        }
        

        /// <summary>
        /// Reads with useCache false, so the gift cache is bypassed. It reports whether any
        /// returned coupon passes CouponGroupKind.IsCouponSupported, and an empty list gives false.
        /// Exceptions are not caught here; the caller's execution strategy handles the recoverable
        /// ones.
        /// </summary>
        private async Task<bool> CheckGiftsUnsafe()
        {
            Log.Trace(LogCategory.Feature | LogCategory.Api, "Loading gifts...");
            const bool useCache = false;
            var coupons = await _giftApi.GetGifts(useCache).ConfigureAwait(false);
            return coupons.Any(CouponGroupKind.IsCouponSupported);
        }
    }

    /// <summary>
    /// Only the amount that matches Type is set: FreeSpinsAmount for CollectFreeSpins and
    /// GemsAmount for CollectGems. Other types leave both amounts at zero.
    /// </summary>
    public class DeeplinkResult
    {
        public DeeplinkResultType Type;
        public int FreeSpinsAmount;
        public double GemsAmount;

        /// <summary>
        /// Type None with zero amounts; OnStart and the AlreadyCollectedPopup branch both complete
        /// with this same instance.
        /// </summary>
        public static readonly DeeplinkResult Default = new DeeplinkResult { Type = DeeplinkResultType.None };
    }
}
