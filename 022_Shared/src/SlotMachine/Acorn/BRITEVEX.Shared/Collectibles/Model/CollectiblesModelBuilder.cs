/*
 * Converts SlotoCards DTOs into the models used by the collectibles views: payment and personal
 * offer banners, albums with their sets and cards, ace mini-game preview and play results, and
 * package info. Failed checks do not throw; the builder returns the target type's Empty value,
 * logging most such cases. BuildAlbumModel validates its inputs, builds sets and cards from the
 * album config alone, then writes user state and rewards into those models as the fullness flags
 * ask. UpdateAceGames later attaches ace games by card id to an album that already exists.
 */
using System;
using System.Linq;
using Core;
using Linq.Extras;
using Evtero;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Model.Dto;
using BRITEVEX.SlotoCards.API.Util;
using SYDENOR.Common.Model;

namespace BRITEVEX.Shared.Collectibles.Model
{
    public class CollectiblesModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(CollectiblesModelBuilder));

        /// <summary>
        /// Used only to turn ace wedge icon ids into prize image URLs.
        /// </summary>
        private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;
        /// <summary>
        /// Maps DTO card type values to SlotoCardType for cards and card-type models.
        /// </summary>
        private readonly CardTypeConverter _cardTypeConverter;

        public CollectiblesModelBuilder(SlotoCardsUrlResolver slotoCardsUrlResolver, CardTypeConverter cardTypeConverter)
        {
            _slotoCardsUrlResolver = slotoCardsUrlResolver;
            _cardTypeConverter = cardTypeConverter;
        }

        /// <summary>
        /// A null DTO or null info array returns PaymentBannerModel.Empty without logging;
        /// otherwise each info entry becomes one model at the same index.
        /// </summary>
        public PaymentBannerModel BuildPaymentBanners(PaymentBannerDto paymentBannerDto)
        {
            if (paymentBannerDto == null || paymentBannerDto.info == null) {
                return PaymentBannerModel.Empty;
            }

            var infoCount = paymentBannerDto.info.Length;
            var paymentBannerInfoModels = new PaymentBannerModel(new PaymentBannerInfoModel[infoCount]);
            for (var i = 0; i < infoCount; i++) {
                var info = paymentBannerDto.info[i];
                paymentBannerInfoModels.Data[i] = new PaymentBannerInfoModel(info.pageAttributeId, info.rareness, info.count, info.totalCount);
            }

            return paymentBannerInfoModels;
        }

        /// <summary>
        /// The config is always validated, albumReward only when WithBenefits is set and userState
        /// only when WithState is set; any failure returns AlbumModel.Empty. For example, fullness
        /// with only WithState ignores a null albumReward and gives the album an empty bundle
        /// reward array.
        /// </summary>
        public AlbumModel BuildAlbumModel(AlbumDto config, AlbumRewardDto albumReward, UserAlbumInfoDto userState, SlotoCardModelFullness fullness)
        {
            if (!IsAlbumConfigDtoCorrect(config)) {
                return AlbumModel.Empty;
            }

            var hasBenefits = fullness.HasFlag(SlotoCardModelFullness.WithBenefits);
            var hasState = fullness.HasFlag(SlotoCardModelFullness.WithState);

            if (hasBenefits && !IsAlbumRewardDtoCorrect(albumReward)) {
                return AlbumModel.Empty;
            }

            if (hasState && !IsUserAlbumInfoDtoCorrect(userState)) {
                return AlbumModel.Empty;
            }

            // Sets and cards come from the config alone; user counts and rewards are written into
            // them afterwards by the two setup calls.
            var setsModels = GetRawSetsModels(config, fullness);
            var bundleRewards = hasBenefits ? GetAlbumBundleRewards(albumReward) : Array.Empty<SlotoCardsBundleReward>();

            var albumModel = new AlbumModel(
                config.id,
                config.name,
                bundleRewards,
                setsModels,
                config.imageUrl,
                config.titleLogoUrl,
                config.craftingAvailable,
                fullness
            );

            if (hasState) {
                SetupAlbumUserData(albumModel, userState);
            }

            if (hasBenefits) {
                SetupAlbumSetsRewards(albumModel, albumReward);
            }

            return albumModel;
        }

        /// <summary>
        /// One SlotoCardsBundleReward per DTO entry, in the same order.
        /// </summary>
        private SlotoCardsBundleReward[] GetAlbumBundleRewards(AlbumRewardDto albumReward)
        {
            return albumReward.bundleRewards.Select(r => new SlotoCardsBundleReward(r.skuId, r.value)).ToArray();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error is logged per bad
        /// config; a missing set list, empty name or either empty URL rejects the album.
        /// </summary>
        private bool IsAlbumConfigDtoCorrect(AlbumDto config)
        {
            if (config == null) {
                Log.Error("Failed to build Collectibles AlbumModel. AlbumDto error.");
                return false;
            }

            if (config.sets.IsNullOrEmpty()) {
                Log.Error("Failed to build Collectibles AlbumModel. AlbumDto sets error.");
                return false;
            }

            if (config.name.IsNullOrEmpty()) {
                Log.Error("Failed to build Collectibles AlbumModel. AlbumDto name error.");
                return false;
            }

            if (config.imageUrl.IsNullOrEmpty() || config.titleLogoUrl.IsNullOrEmpty()) {
                Log.Error("Failed to build Collectibles AlbumModel. AlbumDto URLs error.");
                return false;
            }

            return true;
        }

        private bool IsAlbumRewardDtoCorrect(AlbumRewardDto albumReward)
        {
            // Only the reward DTO and its set list are checked here.
            if (albumReward == null || albumReward.sets.IsNullOrEmpty()) {
                Log.Error("Failed to build Collectibles AlbumModel. AlbumRewardDto error.");
                return false;
            }

            return true;
        }

        private bool IsUserAlbumInfoDtoCorrect(UserAlbumInfoDto userState)
        {
            // A non-null but empty Sets list passes, and then no set receives user data.
            if (userState == null || userState.Sets == null) {
                Log.Error("Failed to build Collectibles AlbumModel. UserAlbumInfoDto error.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// One SetModel per config set at the same index; every card and set is stamped with the
        /// album id.
        /// </summary>
        private SetModel[] GetRawSetsModels(AlbumDto config, SlotoCardModelFullness fullness)
        {
            var setsModels = new SetModel[config.sets.Length];
            for (var i = 0; i < config.sets.Length; i++) {
                var setDto = config.sets[i];

                var cardsModels = GetRawCardsModels(setDto, config.id, fullness);
                var setType = GetSetType(cardsModels);

                var setModel = new SetModel(setDto.id, setDto.name, setDto.titleLogoUrl, setDto.backgroundUrl, setDto.imageUrl, setDto.branded,
                    cardsModels, config.id, setType, fullness);
                setsModels[i] = setModel;
            }

            return setsModels;
        }

        /// <summary>
        /// The type is taken from the first card only: cards [Puzzle, Regular] give Puzzle, while a
        /// null or empty card array gives Regular.
        /// </summary>
        private SlotoCardsSetType GetSetType(CardModel[] cardsModels)
        {
            var card = cardsModels != null ? cardsModels.FirstOrDefault() : null;
            return card != null && card.CardType == SlotoCardType.Puzzle ? SlotoCardsSetType.Puzzle : SlotoCardsSetType.Regular;
        }

        private CardModel[] GetRawCardsModels(SetDto setDto, int albumId, SlotoCardModelFullness fullness)
        {
            var cardsModels = new CardModel[setDto.cards.Length];
            for (var i = 0; i < setDto.cards.Length; i++) {
                var cardDto = setDto.cards[i];

                // The same set-level frame color is unpacked for every card in the set.
                var rgbColorValue = setDto.cardFrameColor;
                // The value is read as 0xRRGGBB and each byte is masked to 0..255, so
                // Convert.ToByte never overflows and bits above the low 24 are ignored; for
                // example 0x12AB34 gives red 18, green 171 and blue 52.
                var rgbColor = new Color(Convert.ToByte((rgbColorValue >> 16) & 0xFF),
                    Convert.ToByte((rgbColorValue >> 8) & 0xFF),
                    Convert.ToByte((rgbColorValue >> 0) & 0xFF));

                // A null howToGet becomes an empty string, so the card model never holds null
                // there.
                var howToGet = cardDto.howToGet ?? string.Empty;
                var cardsModel = new CardModel(cardDto.id, cardDto.name, cardDto.isNew, cardDto.rareness, cardDto.setId, albumId, cardDto.imageUrl,
                    cardDto.isTradable, cardDto.count, cardDto.didYouKnow, rgbColor, _cardTypeConverter.ConvertToCardType(cardDto.type), howToGet, fullness);
                cardsModels[i] = cardsModel;
            }

            return cardsModels;
        }

        /// <summary>
        /// Builds a lookup of set id to card id to card state; ToDictionary throws
        /// ArgumentException on a repeated set id, or on a repeated card id within one set.
        /// </summary>
        private void SetupAlbumUserData(AlbumModel albumModel, UserAlbumInfoDto userState)
        {
            var infoSets = userState.Sets.ToDictionary(set => set.Id, set => set.Cards.ToDictionary(card => card.Id, card => card));
            foreach (var currentSet in albumModel.Sets) {
                // Sets absent from the user state keep their default availability and counts.
                if (!infoSets.TryGetValue(currentSet.Id, out var ids)) {
                    continue;
                }

                // This is the number of entries in the user state, not of matched config cards:
                // three listed cards, one unknown to the config, give 3 while only two cards are
                // flagged available.
                currentSet.CardsAvailableCount = ids.Count;
                foreach (var card in currentSet.Cards.Where(card => ids.ContainsKey(card.Id))) {
                    card.IsAvailable = true;
                    card.Count = ids[card.Id].Count;
                    card.IsNew = ids[card.Id].IsNew;
                }
            }
        }

        /// <summary>
        /// The album-level reward is always copied; a set's reward and bundle rewards change only
        /// when the reward DTO lists that set id, and repeated set ids make ToDictionary throw.
        /// </summary>
        private void SetupAlbumSetsRewards(AlbumModel albumModel, AlbumRewardDto albumReward)
        {
            var infoSets = albumReward.sets.ToDictionary(set => set.id,
                set => new SetReward(set.reward, set.bundleRewards.Select(r => new SetBundleReward(r.skuId, r.value)).ToArray()));

            albumModel.Reward = albumReward.reward;
            foreach (var currentSet in albumModel.Sets) {
                if (infoSets.TryGetValue(currentSet.Id, out var setReward)) {
                    currentSet.Reward = setReward.Reward;
                    currentSet.BundleRewards = setReward.BundleRewards.Select(info => new SlotoCardsBundleReward(info.SkuId, info.Value)).ToArray();
                }

                // Applied to every set, including sets the reward DTO does not list.
                currentSet.SetBenefitPercent = albumReward.albumSetBenefitPercent;
            }
        }

        /// <summary>
        /// Holds one set's reward and its bundle rewards between building the lookup and copying
        /// them into the set model.
        /// </summary>
        private class SetReward
        {
            public readonly double Reward;
            public readonly SetBundleReward[] BundleRewards;

            public SetReward(double reward, SetBundleReward[] bundleRewards)
            {
                Reward = reward;
                BundleRewards = bundleRewards;
            }
        }

        /// <summary>
        /// Bundle reward entry kept inside SetReward until it is converted to
        /// SlotoCardsBundleReward.
        /// </summary>
        private class SetBundleReward
        {
            public readonly int SkuId;
            public readonly double Value;

            public SetBundleReward(int skuId, double value)
            {
                SkuId = skuId;
                Value = value;
            }
        }

        /// <summary>
        /// Same checks as the V2 builder; this one also keeps each entry's offerId.
        /// </summary>
        public PersonalOfferBannerModel BuildPersonalOfferBanner(PersonalOfferBannerDto personalOfferBannerDto)
        {
            if (personalOfferBannerDto == null || personalOfferBannerDto.info == null) {
                Log.Error("Failed to build Collectibles PersonalOfferBannerModel. PersonalOfferBannerDto error.");
                return PersonalOfferBannerModel.Empty;
            }

            var infoCount = personalOfferBannerDto.info.Length;
            var personalOfferBannerInfoModels = new PersonalOfferBannerModel(new PersonalOfferBannerInfoModel[infoCount]);
            for (var i = 0; i < infoCount; i++) {
                var info = personalOfferBannerDto.info[i];
                personalOfferBannerInfoModels.Data[i] = new PersonalOfferBannerInfoModel(info.offerId, info.rareness, info.count, info.totalCount);
            }

            return personalOfferBannerInfoModels;
        }

        /// <summary>
        /// Differs from BuildPersonalOfferBanner only in building each entry without an offer id.
        /// </summary>
        public PersonalOfferBannerModel BuildPersonalOfferV2Banner(PersonalOfferBannerDto personalOfferBannerDto)
        {
            if (personalOfferBannerDto == null || personalOfferBannerDto.info == null) {
                Log.Error("Failed to build Collectibles PersonalOfferBannerModel. PersonalOfferBannerDto error.");
                return PersonalOfferBannerModel.Empty;
            }

            var infoCount = personalOfferBannerDto.info.Length;
            var personalOfferBannerInfoModels = new PersonalOfferBannerModel(new PersonalOfferBannerInfoModel[infoCount]);
            for (var i = 0; i < infoCount; i++) {
                var info = personalOfferBannerDto.info[i];
                personalOfferBannerInfoModels.Data[i] = new PersonalOfferBannerInfoModel(info.rareness, info.count, info.totalCount);
            }

            return personalOfferBannerInfoModels;
        }

        /// <summary>
        /// A missing game id or info yields AceMiniGameShortModel.Empty rather than null.
        /// </summary>
        private AceMiniGameShortModel BuildAceGameShortModel(AceMiniGameShortDto dto)
        {
            if (dto == null || dto.gameId.IsNullOrEmpty() || dto.info == null) {
                Log.Error("Failed to build Collectibles AceMiniGameShortModel. AceMiniGameShortDto error.");
                return AceMiniGameShortModel.Empty;
            }

            return new AceMiniGameShortModel(dto.gameId, new AceMiniGameShortInfoModel(dto.info.cardId));
        }

        /// <summary>
        /// Groups games by card id, then gives each matching card its own copy of that list; cards
        /// with no games keep whatever AceGames they already had.
        /// </summary>
        public void UpdateAceGames(AlbumModel albumModel, AceMiniGameListDto aceGames)
        {
            var cardIdGameListMap = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AceMiniGameShortModel>>();

            foreach (var game in aceGames.games) {
                var info = game.info;
                // Games without info are skipped, because there is no card id to group them under.
                if (info == null) {
                    Log.Error("Failed to update Ace game. game.info error.");
                    continue;
                }

                var cardId = info.cardId;

                if (!cardIdGameListMap.ContainsKey(cardId)) {
                    cardIdGameListMap[cardId] = new System.Collections.Generic.List<AceMiniGameShortModel>();
                }

                // A game that has info but an empty gameId is still added, as
                // AceMiniGameShortModel.Empty.
                cardIdGameListMap[cardId].Add(BuildAceGameShortModel(game));
            }

            foreach (var set in albumModel.Sets) {
                foreach (var card in set.Cards) {
                    if (cardIdGameListMap.ContainsKey(card.Id)) {
                        card.AceGames = cardIdGameListMap[card.Id].ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Needs a game id and at least three wedges, each with info and an icon id; one bad wedge
        /// discards the whole model, and two wedges return Empty with a log.
        /// </summary>
        public AceMiniGamePreviewModel BuildAceGamePreviewModel(AceMiniGamePreviewDto aceMiniGamePreviewDto)
        {
            if (aceMiniGamePreviewDto == null || aceMiniGamePreviewDto.gameId.IsNullOrEmpty() || aceMiniGamePreviewDto.wedges.IsNullOrEmpty()) {
                Log.Error("Failed to build Collectibles AceGamePreviewModel. aceMiniGamePreviewDto error.");
                return AceMiniGamePreviewModel.Empty;
            }

            var wedgesDtos = aceMiniGamePreviewDto.wedges;
            if (wedgesDtos.Length < 3) {
                Log.Error($"Failed to build Collectibles AceGamePreviewModel. " +
                          $"Wedges amount: {wedgesDtos.Length} is less than minimum:3");
                return AceMiniGamePreviewModel.Empty;
            }

            var wedgeModels = new AceGameWedgeModel[wedgesDtos.Length];
            for (var i = 0; i < aceMiniGamePreviewDto.wedges.Length; i++) {
                if (wedgesDtos[i].info == null || wedgesDtos[i].info.iconId.IsNullOrEmpty()) {
                    Log.Error("Failed to build Collectibles AceGamePreviewModel. aceMiniGamePreviewDto wedge error.");
                    return AceMiniGamePreviewModel.Empty;
                }

                var imageUrl = _slotoCardsUrlResolver.GetAcePrizeImageUrl(wedgesDtos[i].info.iconId);
                wedgeModels[i] = new AceGameWedgeModel(wedgesDtos[i].wedgeId, imageUrl);
            }

            return new AceMiniGamePreviewModel(wedgeModels, aceMiniGamePreviewDto.gameId);
        }

        public AceMiniGamePlayModel BuildAceGamePlayModel(AceMiniGamePlayDto aceMiniGamePlayDto)
        {
            // A wedgeId of -1 or a missing or empty reward list is rejected before any reward is
            // built.
            if (aceMiniGamePlayDto == null || aceMiniGamePlayDto.wedgeId == -1 || aceMiniGamePlayDto.rewards == null || aceMiniGamePlayDto.rewards.Length == 0) {
                Log.Error("Failed to build Collectibles AceMiniGamePlayModel. aceMiniGamePlayDto error.");
                return AceMiniGamePlayModel.Empty;
            }

            var rewardsDto = aceMiniGamePlayDto.rewards;
            var rewardsModels = new AceRewardModel[rewardsDto.Length];
            for (var i = 0; i < rewardsDto.Length; i++) {
                var rewardsDtoInfo = rewardsDto[i].info;
                if (rewardsDtoInfo == null) {
                    Log.Error("Failed to build Collectibles AceMiniGamePlayModel. rewardInfo is null.");
                    return AceMiniGamePlayModel.Empty;
                }

                // The integer skuId from the DTO is cast to the SkuId enum.
                var rewardInfo = new AceRewardInfoModel(rewardsDtoInfo.gameId, (SkuId)rewardsDtoInfo.skuId, rewardsDtoInfo.skuValue);
                rewardsModels[i] = new AceRewardModel(rewardsDto[i].type, rewardInfo);
            }

            // Checked after the rewards are built, so a null info still discards them and returns
            // Empty.
            if (aceMiniGamePlayDto.info == null) {
                Log.Error("Failed to build Collectibles AceMiniGamePlayModel. aceMiniGamePlayDto.info is null.");
                return AceMiniGamePlayModel.Empty;
            }

            // A null popup title becomes an empty string.
            var popupTittle = aceMiniGamePlayDto.info.popupTittle ?? string.Empty;
            return new AceMiniGamePlayModel(aceMiniGamePlayDto.wedgeId, rewardsModels, popupTittle);
        }

        /// <summary>
        /// A null or empty info list returns Empty without logging; null entries become
        /// PackageInfoModel.Empty in the array rather than being dropped.
        /// </summary>
        public AllPackagesInfoModel BuildAllPackagesInfoModel(AllPackagesInfoDto allPackagesInfoDto)
        {
            if (allPackagesInfoDto.info.IsNullOrEmpty()) {
                return AllPackagesInfoModel.Empty;
            }

            var packageInfoModels = new System.Collections.Generic.List<PackageInfoModel>();
            foreach (var packageInfo in allPackagesInfoDto.info) {
                packageInfoModels.Add(BuildPackageInfoModel(packageInfo));
            }

            return new AllPackagesInfoModel(packageInfoModels.ToArray());
        }

        /// <summary>
        /// A null DTO returns PackageInfoModel.Empty; null card types inside become
        /// CardTypeModel.Empty, keeping their positions.
        /// </summary>
        public PackageInfoModel BuildPackageInfoModel(PackageInfoDto packageInfoDto)
        {
            if (packageInfoDto == null) {
                return PackageInfoModel.Empty;
            }
            
            var cardsInfoModels = new System.Collections.Generic.List<CardTypeModel>();
            foreach (var cardTypeDto in packageInfoDto.cardTypes) {
                cardsInfoModels.Add(BuildCardTypeModel(cardTypeDto));
            }
            
            return new PackageInfoModel(packageInfoDto.packageId, cardsInfoModels.ToArray(), packageInfoDto.rareness, packageInfoDto.count, packageInfoDto.totalCount);
        }

        /// <summary>
        /// A null DTO returns CardTypeModel.Empty; otherwise the type name goes through the card
        /// type converter and the counts are copied unchanged.
        /// </summary>
        public CardTypeModel BuildCardTypeModel(CardTypeDto cardTypeDto)
        {
            if (cardTypeDto == null) {
                return CardTypeModel.Empty;
            }
            
            return new CardTypeModel(_cardTypeConverter.ConvertToCardType(cardTypeDto.typeName), cardTypeDto.rareness, cardTypeDto.count, cardTypeDto.totalCount);
        }
    }
}
