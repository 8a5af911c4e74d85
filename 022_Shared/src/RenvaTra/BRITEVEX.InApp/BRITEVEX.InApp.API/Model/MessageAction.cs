/*
 * Action codes for in-app message buttons, passed as actionId to
 * ISendInAppUserActionRequestCommand and IInAppApiService.SendUserActionRequest. Every primary
 * member has an explicit number. The later part mixes aliases, which reuse an earlier number, with
 * new codes 84 to 94.
 */
namespace BRITEVEX.InApp.API.Model
{
    /// <summary>
    /// Used on server as actionId
    /// </summary>
    public enum MessageAction
    {
        /// <summary>
        /// None is 1 rather than 0, so default(MessageAction) is 0 and names no member.
        /// </summary>
        None = 1,

        CollectCoupon = 2,

        OpenLink = 3,

        OpenBuyCoins = 4,

        OpenSendGifts = 5,

        OpenCollectGifts = 6,

        InviteFriends = 7,

        /// <summary>
        /// Numbers 8, 9, 11, 12, 19, 21, 36, 47, 50, 52, 59 and 60 have no member; casting one of
        /// them still succeeds, but Enum.IsDefined returns false.
        /// </summary>
        OpenMachine = 10,

        OpenClassicRoom = 13,

        OpenTournaments = 14,

        OpenTrsWidget = 15,

        OpenBoosters = 16,

        OpenPiggyBank = 17,

        OpenTrsBenefit = 18,

        UpdateRenvatraVersion = 20,

        StoreBonusOpenBuyCoins = 22,

        CloseInapp = 23,

        OpenCollectiblesAlbum = 24,

        FacebookConnect = 25,

        OpenAdventuresMap = 26,

        GetUserInfoDetails = 27,

        RedeemPromoCode = 28,

        OpenBuyGems = 29,

        OpenInApp = 30,

        OpenClubArenaBenefitsPage = 31,

        OpenClubArenaPointsPage = 32,

        OpenClubArenaRulesPage = 33,

        ChooseYourPromo = 34,

        OpenFavoritesArena = 35,

        OpenVipBox = 37,
        
        OpenCollectiblesAce = 38,

        OpenDashesArena = 39,

        OpenRaffles = 40,

        OpenBlastOffer = 41,

        OpenSettings = 42,

        OpenHoHintsOffer = 43,

        PersonalOffer = 44,

        OpenSecondCurrencyOffer = 45,

        OpenRollingOffer = 46,

        OpenSlotoCardsBingo = 48,

        OpenClanArena = 49,

        ClanQuickJoin = 51,

        /// <summary>
        /// Show personal info and achievements, challenges count for another user
        /// </summary>
        OpenPlayerProfile = 53,

        OpenAlbumRecompletion = 54,

        OpenDoorsTicketsOffer = 55,

        OpenGo4It = 56,

        OpenDecoyOffer = 57,

        OpenDashesMaxOffer = 58,

        OpenStash = 61,

        OpenBadge = 62,

        OpenAceMachine = 63,

        /// <summary>
        /// PurchasePersonalOffer, 64, is a separate code from PersonalOffer, 44.
        /// </summary>
        PurchasePersonalOffer = 64,

        OpenDoubleOffer = 65,

        OpenClanChallengesArena = 66,

        OpenClanWall = 67,

        OpenConversionPopup = 68,

        OpenTrophiesProfile = 69,

        OpenWheelOfStarsV2 = 70,

        OpenAuctionsInventory = 71,

        OpenAuctionsInfoScreen = 72,

        OpenClansTournamentsArena = 73,

        ShareReferralInvitationLink = 74,

        OpenXHuntArena = 75,

        OpenInnerCircleBenefits = 76,

        OpenDashesInfoPage = 77,

        OpenSagaMap = 78,

        OpenXHuntArenaTriggers = 79,

        OpenXHuntArenaPass = 80,

        OpenLanguageSelector = 81,

        RefreshSegments = 82,

        /// <summary>
        /// Open any personal offer by specific template Id
        /// This is same as InapStore action - buton id == "tid:" + template Id
        /// </summary>
        OpenPersonalOfferByTemplateId = 83,
        /// <summary>
        /// In this alias block, two names for one number cannot both be switch case labels, and
        /// Enum.ToString on such a value may return any of its names. Logs and string comparisons
        /// cannot rely on a particular alias.
        /// </summary>
        MachineOpen = OpenMachine,
        MessagePersonalOffer = PersonalOffer,
        /// <summary>
        /// MessagePersonalOffer, CallPersonalOffer and OpenPersonalOffer below all equal 44.
        /// </summary>
        CallPersonalOffer = PersonalOffer,
        CollectGifts = OpenCollectGifts,
        SendGifts = OpenSendGifts,
        OpenReferralInviteOverlay = ShareReferralInvitationLink,
        /// <summary>
        /// BannerUpdateSlot shares 20 with UpdateRenvatraVersion.
        /// </summary>
        BannerUpdateSlot = UpdateRenvatraVersion,
        ClanArena = OpenClanArena,
        JoinToPublicClan = ClanQuickJoin,
        OpenPersonalOffer = PersonalOffer,
        ShowRollingOffer = OpenRollingOffer,
        OpenTournamentsScreen = OpenTournaments,
        OpenClanTurnamentsPage = OpenClansTournamentsArena,
        OpenDashesV2 = OpenDashesArena,
        DashOfferPopUp = OpenDashesMaxOffer,
        OpenDashesBarHelpPopup = OpenDashesInfoPage,
        OpenAuctionInfoScreen = OpenAuctionsInfoScreen,
        OpenAuctionInventory = OpenAuctionsInventory,
        AlbumRecompletionOpen = OpenAlbumRecompletion,
        /// <summary>
        /// OpenTotalRewards and OpenTRSBenefitTable resolve to 15 and 18.
        /// </summary>
        OpenTotalRewards = OpenTrsWidget,
        OpenTRSBenefitTable = OpenTrsBenefit,
        /// <summary>
        /// FriendsSocialLogin equals InviteFriends, 7.
        /// </summary>
        FriendsSocialLogin = InviteFriends,

        // value chosen
        Poll = 84,

        // value chosen
        HidePayment = 85,
        // value chosen
        ThankYou = 86,
        // value chosen
        OpenBakery = 87,
        // values chosen
        OpenSlotoArena = 88,
        /// <summary>
        /// New codes sit between alias groups; their explicit values, not their position, decide
        /// the number.
        /// </summary>
        OpenSlotoArenaPointsLeaderboard = 89,
        OpenSlotoArenaRaceLeaderboard = 90,
        BlastOffer = OpenBlastOffer,
        HoHintsOffer = OpenHoHintsOffer,
        OpenSecondCurrency = OpenSecondCurrencyOffer,
        DoorsTicketsOffer = OpenDoorsTicketsOffer,
        DoubleOffer = OpenDoubleOffer,
        /// <summary>
        /// OpenRedeemPromoScreen is RedeemPromoCode, 28.
        /// </summary>
        OpenRedeemPromoScreen = RedeemPromoCode,
        OpenFavoriteAreaRequest = OpenFavoritesArena,
        AdventureOpenButton = OpenAdventuresMap,
        BuyGems = OpenBuyGems,
        /// <summary>
        /// BuyCoins is 4, unlike StoreBonusOpenBuyCoins at 22.
        /// </summary>
        BuyCoins = OpenBuyCoins,
        /// <summary>
        /// LaunchMachine, MachineOpen and OpenMachine all resolve to 10.
        /// </summary>
        LaunchMachine = OpenMachine,
        OpenInnerCircle = OpenInnerCircleBenefits,
        // value chosen
        ARENA_MESSAGE_2_3_OPEN_TRIVIA = 91,
        /// <summary>
        /// RefreshFeatureByInApp is RefreshSegments, 82.
        /// </summary>
        RefreshFeatureByInApp = RefreshSegments,
        ShowChoosePromo = ChooseYourPromo,
        /// <summary>
        /// OPEN_WOS is OpenWheelOfStarsV2, 70.
        /// </summary>
        OPEN_WOS = OpenWheelOfStarsV2,
        AceMachineMiniGame = OpenAceMachine,
        CollectiblesOpenAlbum = OpenCollectiblesAlbum,
        AlbumAceLaunch = OpenCollectiblesAce,
        OpenClanChallengePopup = OpenClanChallengesArena,
        // values chosen
        OpenXHuntQuestStory = 92,
        OpenXHuntQuestEditor = 93,
        OpenXHuntQuestChallenge = 94,
        /// <summary>
        /// Raffles is OpenRaffles, 40; the highest code in the enum is OpenXHuntQuestChallenge at
        /// 94.
        /// </summary>
        Raffles = OpenRaffles
    }
}
