/*
 * Base for the reply-parsing strategies, plus a registry of shared instances, one per backend
 * service, each choosing the parser for that service's reply format. Subclasses implement
 * ProcessResponse and ProcessErrorResponse. Both receive a delegate that deserializes the reply
 * body into a requested type and return a UniformResponse. Name defaults to the runtime class name
 * and is cached on first use.
 */
using System;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.Network;

namespace SYDENOR.Common.Dal.Communicators
{
    public abstract class ServerCommunicator : IServerCommunicator
    {
        /// <summary>
        /// Every registry entry is built with no base URL, so BaseUrl is null on each of them.
        /// Scoreboard, Infrastructure and TransactionService use the client-API format with result,
        /// code and resultCode.
        /// </summary>
        public static readonly ServerCommunicator Scoreboard = new ClientApiServerCommunicator();
        /// <summary>
        /// Main, Machines and LegacyAuth use the slots-server format. They are separate instances
        /// of the same parser type.
        /// </summary>
        public static readonly ServerCommunicator Main = new MainServerCommunicator();
        public static readonly ServerCommunicator Machines = new MainServerCommunicator();
        public static readonly ServerCommunicator Infrastructure = new ClientApiServerCommunicator();
        /// <summary>
        /// FeatureSegmentation and the other SimpleServerCommunicator entries treat the body as the
        /// payload itself, with no error envelope. They reject every error reply.
        /// </summary>
        public static readonly ServerCommunicator FeatureSegmentation = new SimpleServerCommunicator();

        /// <summary>
        /// Coupon is the only entry using the coupon parser, which reads each body twice to detect
        /// an error object.
        /// </summary>
        public static readonly ServerCommunicator Coupon = new CouponServerCommunicator();

        /// <summary>
        /// Most services share the common envelope of a data payload plus a service block carrying
        /// the error code.
        /// </summary>
        public static readonly ServerCommunicator Collectibles = new CommonServerCommunicator();

        public static readonly ServerCommunicator JackPot = new CommonServerCommunicator();

        public static readonly ServerCommunicator Adventures = new CommonServerCommunicator();

        public static readonly ServerCommunicator Crafting = new CommonServerCommunicator();

        public static readonly ServerCommunicator Promocode = new CommonServerCommunicator();

        public static readonly ServerCommunicator Tutorial = new CommonServerCommunicator();

        public static readonly ServerCommunicator Clans = new CommonServerCommunicator();

        public static readonly ServerCommunicator ClansMatching = new CommonServerCommunicator();

        public static readonly ServerCommunicator ClanChests = new CommonServerCommunicator();

        public static readonly ServerCommunicator Wall = new CommonServerCommunicator();

        public static readonly ServerCommunicator WallTrade = new CommonServerCommunicator();

        public static readonly ServerCommunicator UserMessages = new CommonServerCommunicator();

        public static readonly ServerCommunicator Promotions = new CommonServerCommunicator();

        public static readonly ServerCommunicator Raffles = new CommonServerCommunicator();

        public static readonly ServerCommunicator SlotoClub = new CommonServerCommunicator();

        public static readonly ServerCommunicator SlotoClubConfig = new CommonServerCommunicator();

        public static readonly ServerCommunicator Cashback = new CommonServerCommunicator();

        public static readonly ServerCommunicator UiConfiguration = new CommonServerCommunicator();

        public static readonly ServerCommunicator VipBox = new CommonServerCommunicator();

        public static readonly ServerCommunicator RestMessages = new CommonServerCommunicator();

        public static readonly ServerCommunicator MachinesService = new CommonServerCommunicator();

        public static readonly ServerCommunicator StampCards = new CommonServerCommunicator();

        public static readonly ServerCommunicator ChoosePromo = new CommonServerCommunicator();

        public static readonly ServerCommunicator MiniGame = new CommonServerCommunicator();

        public static readonly ServerCommunicator BonusGame = new CommonServerCommunicator();

        public static readonly ServerCommunicator Contests = new CommonServerCommunicator();

        public static readonly ServerCommunicator LegacyAuth = new MainServerCommunicator();

        public static readonly ServerCommunicator Achievements = new CommonServerCommunicator();

        public static readonly ServerCommunicator Bundles = new CommonServerCommunicator();

        public static readonly ServerCommunicator PersonalOffers = new CommonServerCommunicator();

        /// <summary>
        /// Assets, MiniGameAfterPurchase, GlobalDataProtectionRegulation, the registration and
        /// login services, WelcomeBonusService, InstallationTrackingService and LootBox all use the
        /// envelope-free simple parser.
        /// </summary>
        public static readonly ServerCommunicator Assets = new SimpleServerCommunicator();

        public static readonly ServerCommunicator RestoreYourBalance = new CommonServerCommunicator();

        public static readonly ServerCommunicator PaymentPageTemplate = new CommonServerCommunicator();

        public static readonly ServerCommunicator PiggyBank = new CommonServerCommunicator();

        public static readonly ServerCommunicator ArenaRewards = new CommonServerCommunicator();

        public static readonly ServerCommunicator MiniGameAfterPurchase = new SimpleServerCommunicator();

        public static readonly ServerCommunicator ExtraPicks = new CommonServerCommunicator();

        public static readonly ServerCommunicator HiddenObjectTriggers = new CommonServerCommunicator();

        public static readonly ServerCommunicator HiddenObjectGame = new CommonServerCommunicator();

        public static readonly ServerCommunicator GlobalDataProtectionRegulation = new SimpleServerCommunicator();

        public static readonly ServerCommunicator ProgressMapCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator SicBoCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator ChipsCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator RecoveryCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator MobileRegistrationService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator OneRegistrationService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator OneRegistrationConnectService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator FbRegistrationService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator FbRegistrationConnectService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator LoginService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator WelcomeBonusService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator PersonalJackpotsCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator Heroes = new CommonServerCommunicator();

        public static readonly ServerCommunicator Widgets = new CommonServerCommunicator();

        public static readonly ServerCommunicator TimeMachineCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator Carts = new CommonServerCommunicator();

        /// <summary>
        /// Same client-API format as Scoreboard and Infrastructure.
        /// </summary>
        public static readonly ServerCommunicator TransactionService = new ClientApiServerCommunicator();

        public static readonly ServerCommunicator SlotoCardsBingo = new CommonServerCommunicator();

        public static readonly ServerCommunicator Collections = new CommonServerCommunicator();

        public static readonly ServerCommunicator CalendarCommunicator = new CommonServerCommunicator();

        public static readonly ServerCommunicator InstallationTrackingService = new SimpleServerCommunicator();

        public static readonly ServerCommunicator AverageBet = new CommonServerCommunicator();

        public static readonly ServerCommunicator LootBox = new SimpleServerCommunicator();

        public static readonly ServerCommunicator AlbumRecompletion = new CommonServerCommunicator();

        public static readonly ServerCommunicator Go4It = new CommonServerCommunicator();

        public static readonly ServerCommunicator Eligibility = new CommonServerCommunicator();

        public static readonly ServerCommunicator AceMachine = new CommonServerCommunicator();

        public static readonly ServerCommunicator CollectiblesShiny = new CommonServerCommunicator();

        public static readonly ServerCommunicator UserScoreService = new CommonServerCommunicator();

        public static readonly ServerCommunicator LevelUp = new CommonServerCommunicator();

        /// <summary>
        /// Backing cache for Name. It stays null until Name is first read.
        /// </summary>
        private string _name;

        /// <summary>
        /// Receives a delegate that returns the body deserialized as the requested type.
        /// Implementations choose which type to ask for, and may ask more than once.
        /// </summary>
        public abstract UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate);

        /// <summary>
        /// Used for replies flagged as errors. Implementations either map a nonzero code into a
        /// UniformResponse or throw InvalidResponseException.
        /// </summary>
        public abstract UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate);

        /// <summary>
        /// Protected, so only subclasses construct. The base URL is stored as given, null included.
        /// </summary>
        protected ServerCommunicator(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// False for every communicator, since the property is not virtual; subclasses still
        /// implement ProcessErrorResponse.
        /// </summary>
        public bool SupportsErrorResponse => false;

        /// <summary>
        /// Computed on first read and then reused. For example, any CommonServerCommunicator
        /// reports "CommonServerCommunicator", so registry entries of the same type share a name.
        /// </summary>
        public string Name => _name ?? (_name = GetType().Name);

        public string BaseUrl { get; }
    }
}
