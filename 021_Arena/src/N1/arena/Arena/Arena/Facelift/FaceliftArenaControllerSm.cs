/*
 * Picks and runs the arena's navigation flow for the three-room lobby variant of the facelift
 * arena controller, and logs loading-time analytics once the arena is up. The constructor only
 * forwards its dependencies to the base controller, so every service and property used here
 * (StopToken, UserCameFromSource, Room, Destination, the step methods) comes from the base.
 * RunFlow reads the source, room and destination and dispatches to one flow method, or throws for
 * a combination it does not handle. Each flow method chains named steps onto a Core.Utils.Flow
 * bound to StopToken. The arena-to-room and login flows call Run themselves; the three
 * FromGameTo*Flow methods return the built Flow unstarted, so their caller must run it.
 */
using DynamicConfig;
using EventBus;
using RemoteResources;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Jackpot.API.Proxy;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.PiggyBank.API.Service;
using BRITEVEX.Promotions;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using SM.Segmentation.API;
using BRITEVEX.Shared.ApplicationLoading;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Payments.Service.Recovery;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.StampCards.Api;
using BRITEVEX.Trs.API.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;

namespace BRITEVEX.Arena.Arena.Arena.Facelift {
    using Game = Evtero.Game;
    /// <summary>
    /// Adds no fields of its own; it changes behaviour only through overrides of the loading-time
    /// logging, the flow dispatch and the per-transition step lists.
    /// </summary>
    public class FaceliftArenaControllerSm : FaceliftArenaController {

        /// <summary>
        /// Passes every argument to the base constructor unchanged and in the same order. A
        /// dependency added to the base signature must be added here too, in its matching position.
        /// </summary>
        public FaceliftArenaControllerSm(Game game,
                RenvatraAnalytics renvatraAnalytics,
                ICommandFactory commandFactory,
                GameSession gameSession,
                IBalanceProvider balanceProvider,
                IUserInfoProvider userInfoProvider,
                ITrsSessionStateProvider trsSessionStateProvider,
                IGamerSettings gamerSettings,
                IAppSettings settings,
                IAssetsUrlResolver uriResolver,
                IUIFactory uiFactory,
                IControllerFactory controllerContext,
                IOverlayFactory overlayFactory,
                RemoteResourceDownloadQueue<int, RemoteResource> remoteResourceDownloadQueue,
                RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteAssetsDownloadQueue,
                RemoteGameAssetsManager remoteGameAssetsManager,
                IDynamicConfig dynamicConfig,
                ViewContext.Factory viewContextFactory,
                IPiggyBankService piggyBankService,
                IPersonalOffersService personalOffersService,
                IPushService pushService,
                EmailReminderService emailReminderService,
                TouchHook.Factory touchHookFactory,
                MachinesStatistics machinesStatistics,
                IBoostersService boostersService,
                IAllowNotificationsTrigger allowNotificationsTrigger,
                PromotionsUpdateService promotionsUpdateService,
                ICollectiblesService collectiblesService,
                IRemoteAssetsHandler assetsHandler,
                ApplicationLoadingEventAggregator appLoadingEventAggregator,
                IEnumerable<IArenaComponent> extenders,
                IEventBusService eventBusService,
                ModulesOrchestrator orchestrator,
                RestoreJackpotProxy restoreJackpotProxy,
                GenericCommandProxy genericProxy,
                IStampCardsStarter stampCardsStarter,
                IApplicationStateHolder applicationStateHolder,
                IFeatureProvider featureProvider,
                IArenaControllerFactory arenaControllerFactory,
                ILoginModeProvider loginModeProvider,
                IPaymentsRecoveryRunService paymentsRecoveryRunService)
                : base(game, renvatraAnalytics, commandFactory, gameSession, balanceProvider, userInfoProvider, trsSessionStateProvider, gamerSettings, settings, uriResolver, uiFactory, controllerContext, overlayFactory, remoteResourceDownloadQueue, remoteAssetsDownloadQueue, remoteGameAssetsManager, dynamicConfig, viewContextFactory, piggyBankService, personalOffersService, pushService, emailReminderService, touchHookFactory, machinesStatistics, boostersService, allowNotificationsTrigger, promotionsUpdateService, collectiblesService, assetsHandler, appLoadingEventAggregator, extenders, eventBusService, orchestrator, restoreJackpotProxy, genericProxy, stampCardsStarter, applicationStateHolder, featureProvider, arenaControllerFactory, loginModeProvider, paymentsRecoveryRunService) {
        }

        /// <summary>
        /// The base logging runs first. After it, only the Login and Game sources log anything
        /// further here. Any other source skips both branches, so only the base event is logged for
        /// it.
        /// </summary>
        protected override void LogLoadingTimeTrackingEvent() {
            base.LogLoadingTimeTrackingEvent();

            // A login arrival gets the full start-to-lobby breakdown, because every tracked phase
            // from client start through login ran in this session.
            if (UserCameFromSource == ArenaNavigationSource.Login) {
                // The ready stamp is taken here, before it is read back two lines below. Without
                // this call, the result read for RenvatraClientReady would not reflect the moment
                // the arena finished.
                LoadingTimeTracker.TrackTimeStamp(LoadingTimeTracker.RenvatraClientReady);
                
                // The start result is kept as a number, because it is needed both raw and as the
                // base for the ready duration.
                long resultClientStart = LoadingTimeTracker.GetTrackTimeStampResult(LoadingTimeTracker.RenvatraClientStart);
                // Ready is reported relative to client start, not as an absolute stamp. For
                // example, a start result of 1200 and a ready result of 5000 give 3800.
                long resultClientReady = LoadingTimeTracker.GetTrackTimeStampResult(LoadingTimeTracker.RenvatraClientReady) - resultClientStart;
                // The ready duration is sent as a string in its own client-ready event, in the
                // "loading" funnel, separate from the breakdown event built below.
                RenvatraAnalytics.LogEvent(RenvatraAnalytics.CreateEventBuilder(ES.ClientReadyEvent("1", resultClientReady.ToString())).ApplyFunnel("loading").Build());

                // Unlike the ready value, the start value is passed on unchanged, not as a
                // difference.
                string resultStartClient = resultClientStart.ToString();
                // Each of the following values is a period result for one named phase, read from
                // LoadingTimeTracker and turned into a string. The tracker is static, so the
                // phases must have been recorded earlier in the same process for these reads to
                // mean anything.
                string resultModuleRegistration = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.ModulesRegistration).ToString();
                string resultRenvatraGameOnInitilize = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.RenvatraGameOnInitilize).ToString();

                // These phases run from bootstrapper registration, through the loading and login
                // controllers, up to the arena controller's own initialize and start periods.
                string resultBootstrapperRegistration = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.BootstrapperRegistration).ToString();
                string resultLoadingControllerRegistration = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.InitializeControllerOnStart).ToString();
                string resultUIModelOpenLogin = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.RootControllerOpenLogin).ToString();
                string resultLoginControllerRegistration = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.LoginControllerOnStart).ToString();
                string resultLoginControllerOpen = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.LoginControllerShowLoginScreen).ToString();
                string resultDoActionLogin = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.RootControllerOnLoginCompleted).ToString();
                string resultArenaFlowRegistration = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.AuthenticatedRootControllerOnStart).ToString();
                string resultArenaCompositeControllerStart = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.SlotCompositeRootControllerRunFlow).ToString();
                string resultLoadingControllerRun = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.LoadControllerOnStart).ToString();
                string resultLoadingControllerTasks = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.TasksGraphBuilderLoadController).ToString();
                // The variable names in this group do not all match the phase they read. For
                // example, the FromLoadingToArena value is read from
                // FaceliftArenaControllerOnInitialize, so check the tracker key, not the local
                // name, when mapping a value to a phase.
                string resultLoadingControllerFromLoadingToArena = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.FaceliftArenaControllerOnInitialize).ToString();
                string resultLoadingControllerStartArena = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.FaceliftArenaControllerOnStart).ToString();

                // The login request period is read separately and is passed as the last argument
                // below.
                string resultLoginService = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.LoginServiceMakeLoginRequest).ToString();

                // All sixteen arguments are strings. If two are swapped, the code still compiles
                // but the phases are labelled wrongly in the event, so this order must match the
                // parameter order of LoadingTimeStartToLobbyTrackerEvent.
                string timeStamps = ES.LoadingTimeStartToLobbyTrackerEvent(resultStartClient,
                                                                           resultModuleRegistration,
                                                                           resultRenvatraGameOnInitilize,
                                                                           resultBootstrapperRegistration,
                                                                           resultLoadingControllerRegistration,
                                                                           resultUIModelOpenLogin,
                                                                           resultLoginControllerRegistration,
                                                                           resultLoginControllerOpen,
                                                                           resultDoActionLogin,
                                                                           resultArenaFlowRegistration,
                                                                           resultArenaCompositeControllerStart,
                                                                           resultLoadingControllerRun,
                                                                           resultLoadingControllerTasks,
                                                                           resultLoadingControllerFromLoadingToArena,
                                                                           resultLoadingControllerStartArena,
                                                                           resultLoginService);
                // The breakdown is logged in the same "loading" funnel as the client-ready event,
                // so both show up in one loading funnel.
                RenvatraAnalytics.LogEvent(RenvatraAnalytics.CreateEventBuilder(timeStamps).ApplyFunnel("loading").Build());

            } else if (UserCameFromSource == ArenaNavigationSource.Game) {

                // A return from a game skips login and bootstrap, so only the arena loading task
                // graph and the arena controller's initialize and start periods are reported.
                string resultLoadingControllerGameTasks = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.TasksGraphBuilderArenaLoadingController).ToString();
                string resultLoadingControllerFromLoadingToArena = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.FaceliftArenaControllerOnInitialize).ToString();
                string resultLoadingControllerStartArena = LoadingTimeTracker.GetTrackTimePeriodResult(LoadingTimeTracker.FaceliftArenaControllerOnStart).ToString();

                // Three strings are passed, in the order game tasks, then initialize, then start.
                // The same ordering rule applies as for the login breakdown.
                string timeStamps = ES.LoadingTimeGameToLobbyTrackerEvent(resultLoadingControllerGameTasks, resultLoadingControllerFromLoadingToArena, resultLoadingControllerStartArena);
                RenvatraAnalytics.LogEvent(RenvatraAnalytics.CreateEventBuilder(timeStamps).ApplyFunnel("loading").Build());
            }
        }
        
        /// <summary>
        /// Every return hands back the Task of the chosen flow. Combinations that match no branch,
        /// or that match a branch but no case in its switch, fall through to the exception at the
        /// end.
        /// </summary>
        protected override Task RunFlow() {
            // A login arrival always takes the login flow, whatever Room and Destination hold.
            if (UserCameFromSource == ArenaNavigationSource.Login) {
                return FromLoginToArena();
            } else if (UserCameFromSource == ArenaNavigationSource.Game && Room == ArenaRoom.All) {
                // In the All room, Default opens the arena itself, and other destinations open the
                // arena with a specific feature on top.
                switch (Destination) {
                    case ArenaDestination.Default:
                        return FromGameToArena();

                    case ArenaDestination.CollectFreeSpins:
                        return FromGameToCollectFreeSpinsInArena();

                    // The three tournament destinations share one flow, so they behave the same
                    // from the All room.
                    case ArenaDestination.Tournament:
                    case ArenaDestination.Cup:
                    case ArenaDestination.HighRollersTournament:
                        return FromGameToTournamaniaInArena();

                    // The adventures-map destinations, social lift and collectibles album go to
                    // the same flows in the All, Classic and Favorites rooms. Only Default,
                    // CollectFreeSpins and the tournament cases depend on the room.
                    case ArenaDestination.AdventuresMap:
                    case ArenaDestination.Progression:
                    case ArenaDestination.MapGuidanceHighlightEvent:
                        return FromGameToAdventuresMap();
                    case ArenaDestination.SocialLiftWindow:
                        return FromGameToSocialLift();

                    case ArenaDestination.CollectiblesAlbumTour:
                        return FromGameToCollectiblesAlbum();
                }
            } else if (UserCameFromSource == ArenaNavigationSource.Game && Room == ArenaRoom.Classic) {
                // The Classic room mirrors the All room's cases but uses its own Default,
                // free-spins and tournament flows.
                switch (Destination) {
                    case ArenaDestination.Default:
                        return FromGameToClassicRoom();

                    case ArenaDestination.CollectFreeSpins:
                        return FromGameToCollectFreeSpinsInClassicRoom();

                    case ArenaDestination.Tournament:
                    case ArenaDestination.Cup:
                    case ArenaDestination.HighRollersTournament:
                        return FromGameToTournamaniaInClassicRoom();

                    case ArenaDestination.AdventuresMap:
                    case ArenaDestination.Progression:
                    case ArenaDestination.MapGuidanceHighlightEvent:
                        return FromGameToAdventuresMap();
                    case ArenaDestination.SocialLiftWindow:
                        return FromGameToSocialLift();

                    case ArenaDestination.CollectiblesAlbumTour:
                        return FromGameToCollectiblesAlbum();
                }
            } else if (UserCameFromSource == ArenaNavigationSource.Game && Room == ArenaRoom.Favorites) {
                // The Favorites room has no CollectFreeSpins case, so that destination from a game
                // in Favorites ends at the exception below.
                switch (Destination) {
                    case ArenaDestination.Default:
                        return FromGameToFavorites();

                    case ArenaDestination.Tournament:
                    case ArenaDestination.Cup:
                    case ArenaDestination.HighRollersTournament:
                        return FromGameToTournamaniaInFavorites();

                    case ArenaDestination.AdventuresMap:
                    case ArenaDestination.Progression:
                    case ArenaDestination.MapGuidanceHighlightEvent:
                        return FromGameToAdventuresMap();

                    case ArenaDestination.SocialLiftWindow:
                        return FromGameToSocialLift();

                    case ArenaDestination.CollectiblesAlbumTour:
                        return FromGameToCollectiblesAlbum();
                }
            } else if (UserCameFromSource == ArenaNavigationSource.Arena && Destination == ArenaDestination.Default) {
                // Moves within the arena are handled only when Destination is Default, and then
                // the target room alone picks the flow. For example, Room All runs
                // FromClassicRoomToArena.
                switch (Room) {
                    case ArenaRoom.All:
                        return FromClassicRoomToArena();

                    case ArenaRoom.Classic:
                        return FromArenaToClassicRoom();

                    case ArenaRoom.Favorites:
                        return FromArenaToFavorites();
                }
            }

            // This is reached for any unsupported mix of source, room and destination, including a
            // destination value a room's switch does not list.
            throw new InvalidOperationException("Flow is not supported");
        }

        /// <summary>
        /// The Data Protection Regulation step comes first, and the room opens before the
        /// notification permission step and before any popups or offers. The chain ends with Run,
        /// whose Task is what RunFlow returns for a login arrival.
        /// </summary>
        public override Task FromLoginToArena() {
            // global:: makes name lookup start at the root namespace, so Core resolves from there
            // and not from inside BRITEVEX. The flow's name argument is the method name.
            return new global::Core.Utils.Flow(StopToken, nameof(FromLoginToArena))
                .WithTask(ProcessDataProtectionRegulation, nameof(ProcessDataProtectionRegulation))
                .WithVoid(AutoLoadingFirstGameResources, nameof(AutoLoadingFirstGameResources))
                .WithVoid(ArenaFirstOpen, nameof(ArenaFirstOpen))
                .WithVoid(ArenaRoomOpen, nameof(ArenaRoomOpen))
                .WithTask(AllowNotifications, nameof(AllowNotifications))
                .WithVoid(RunPaymentRecovery, nameof(RunPaymentRecovery))
                .WithVoid(UpdateJackpotProgressionInfo, nameof(UpdateJackpotProgressionInfo))
                .WithVoid(UpdateMachinesBadges, nameof(UpdateMachinesBadges))

                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerUserLoginOffer, "Trigger UserLogin Offer")

                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithTask(RestoreJackpot, "ShowJackpotRestore")
                .WithTask(ShowLottoReady, nameof(ShowLottoReady))
                .WithVoid(ShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithTask(ProcessEmailReminder, nameof(ProcessEmailReminder))
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon))
                .WithVoid(ProcessSlotoClubMessages, nameof(ProcessSlotoClubMessages))
                .Run();
        }

        /// <summary>
        /// Returns the game-to-arena flow without running it. Compared with the login flow, it
        /// leaves out the data-protection, first-open, notification, payment-recovery-run and badge
        /// steps. It adds the back-to-lobby in-app request, back-to-lobby tracking, the
        /// registration reminder and gift sending, and it triggers the return-to-lobby offer
        /// instead of the login offer.
        /// </summary>
        protected override global::Core.Utils.Flow FromGameToArenaFlow() {
            // The flow is named after FromGameToArena, not after this method. Its
            // UpdateAndShowPromoTooltips step is labelled ShowPromoTooltips, so the label matches
            // the login flow even though the step differs.
            return new global::Core.Utils.Flow(StopToken, nameof(FromGameToArena))
                .WithVoid(RequestInAppsForTriggerBackToLobby, nameof(RequestInAppsForTriggerBackToLobby))
                .WithVoid(ArenaRoomOpen, nameof(ArenaRoomOpen))
                .WithVoid(TrackBackToLobby, nameof(TrackBackToLobby))
                .WithTask(ShowRegistrationReminderForBackToLobby, nameof(ShowRegistrationReminderForBackToLobby))

                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerReturnToLobbyOffer, "Trigger ReturnToLobby Offer")


                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(TriggerSendGifts, nameof(TriggerSendGifts))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithTask(RestoreJackpot, "ShowJackpotRestore")
                .WithTask(ShowLottoReady, nameof(ShowLottoReady))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithTask(ProcessEmailReminder, nameof(ProcessEmailReminder))
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon));
        }

        /// <summary>
        /// Opens the Classic room in place of the arena room. Compared with the game-to-arena flow,
        /// it has no back-to-lobby tracking, no gift sending and no email reminder step.
        /// </summary>
        protected override global::Core.Utils.Flow FromGameToClassicRoomFlow() {
            return new global::Core.Utils.Flow(StopToken, nameof(FromGameToClassicRoom))
                .WithVoid(RequestInAppsForTriggerBackToLobby, nameof(RequestInAppsForTriggerBackToLobby))
                .WithVoid(ClassicRoomOpen, nameof(ClassicRoomOpen))
                .WithTask(ShowRegistrationReminderForBackToLobby, nameof(ShowRegistrationReminderForBackToLobby))

                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerReturnToLobbyOffer, "Trigger ReturnToLobby Offer")

                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithTask(RestoreJackpot, "ShowJackpotRestore")
                .WithTask(ShowLottoReady, nameof(ShowLottoReady))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon));
        }

        /// <summary>
        /// Opens no room and triggers no return-to-lobby offer. It also leaves out the registration
        /// reminder and the piggy bank intro, which the game-to-arena and game-to-classic flows
        /// both include.
        /// </summary>
        protected override global::Core.Utils.Flow FromGameToFavoritesFlow() {
            return new global::Core.Utils.Flow(StopToken, nameof(FromGameToFavorites))
                .WithVoid(RequestInAppsForTriggerBackToLobby, nameof(RequestInAppsForTriggerBackToLobby))

                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))

                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(RestoreJackpot, "ShowJackpotRestore")
                .WithTask(ShowLottoReady, nameof(ShowLottoReady))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon));
        }

        /// <summary>
        /// Starts with ClearSeenBannersList, which the game-return flows do not have. It has no
        /// in-app request, jackpot restore or lotto-ready step, and no email reminder step, and it
        /// runs the flow immediately.
        /// </summary>
        protected override Task FromArenaToClassicRoom() {
            return new global::Core.Utils.Flow(StopToken, nameof(FromArenaToClassicRoom))
                .WithVoid(ClearSeenBannersList, nameof(ClearSeenBannersList))
                .WithVoid(ClassicRoomOpen, nameof(ClassicRoomOpen))
                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerReturnToLobbyOffer, "Trigger ReturnToLobby Offer")
                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon))
                .Run();
        }

        /// <summary>
        /// RunFlow reaches this when the source is Arena and the room is All. It clears seen
        /// banners, reopens the arena room and tracks a back-to-lobby event. It keeps the gift and
        /// email reminder steps, which the move into the Classic room does not have.
        /// </summary>
        protected override Task FromClassicRoomToArena() {
            return new global::Core.Utils.Flow(StopToken, nameof(FromClassicRoomToArena))
                .WithVoid(ClearSeenBannersList, nameof(ClearSeenBannersList))
                .WithVoid(ArenaRoomOpen, nameof(ArenaRoomOpen))
                .WithVoid(TrackBackToLobby, nameof(TrackBackToLobby))
                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerReturnToLobbyOffer, "Trigger ReturnToLobby Offer")

                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(TriggerSendGifts, nameof(TriggerSendGifts))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithTask(ProcessEmailReminder, nameof(ProcessEmailReminder))
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon))
                .Run();
        }

        /// <summary>
        /// Clears seen banners but opens no room and triggers no return-to-lobby offer, matching
        /// the game-to-favorites flow's lack of those steps. It adds the piggy bank intro and the
        /// email reminder, and it runs immediately.
        /// </summary>
        protected override Task FromArenaToFavorites() {
            return new global::Core.Utils.Flow(StopToken, nameof(FromArenaToFavorites))
                .WithVoid(ClearSeenBannersList, nameof(ClearSeenBannersList))
                .WithTask(ProcessDeeplinks, nameof(ProcessDeeplinks))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))

                .WithVoid(ShowJackpotAnnouncements, nameof(ShowJackpotAnnouncements))
                .WithTask(ShowPaymentRecovery, nameof(ShowPaymentRecovery))
                .WithVoid(CollectCouponFromPush, nameof(CollectCouponFromPush))
                .WithTask(ShowBoostersExpired, nameof(ShowBoostersExpired))
                .WithTask(ShowPiggyBankIntroPopup, nameof(ShowPiggyBankIntroPopup))
                .WithVoid(UpdateAndShowPromoTooltips, nameof(ShowPromoTooltips))
                .WithVoid(ShowPendingMessage, "ShowPendingRichMessage")
                .WithTask(ProcessEmailReminder, nameof(ProcessEmailReminder))
                .WithVoid(SubscribeToLottoSoon, nameof(SubscribeToLottoSoon))
                .Run();
        }
    }
}
