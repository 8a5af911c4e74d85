/*
 * Builds the gift list's model-to-view bindings and the item models that feed them. CreateBinding
 * and CreateCardsBinding each return a new binding that maps model types to view types, registers
 * a factory for each view type and sets how many views of each type to pre-cache. Every factory
 * goes through CreateView, which times the UI factory call and logs it. CreateModel turns a server
 * coupon into the model whose type picks the view. It uses the friend-name map and the avatar
 * provider, and asks the gift manager and the coupon stats service whether a gift can be sent
 * back.
 */
using System;
using System.Collections.Generic;
using ContentSystem.Scenes;
using Core;
using Core.Utils;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Collectibles.UI.Gifts;
using BRITEVEX.Shared.Gifts.Model.ListItems;
using BRITEVEX.Shared.Gifts.View.ListItems;
using BRITEVEX.Shared.Gifts.View.ListItems.Promocodes;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Social.Avatar;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model;
using XLog;
using StopwatchHelper = SYDENOR.Common.Utils.StopwatchHelper;

namespace BRITEVEX.Shared.Gifts
{
    public class GiftFactory
    {
        private readonly ISocialUserAvatarProvider _userAvatarProvider;
        private readonly GiftManager _giftManager;
        private readonly UIFactory _uiFactory;
        private readonly IUserCouponStatsService _userCouponStatsService;

        public GiftFactory(ISocialUserAvatarProvider userAvatarProvider, GiftManager giftManager, UIFactory uiFactory, IUserCouponStatsService userCouponStatsService)
        {
            _userAvatarProvider = userAvatarProvider;
            _giftManager = giftManager;
            _uiFactory = uiFactory;
            _userCouponStatsService = userCouponStatsService;
        }

        public virtual DataViewBindingEx CreateBinding()
        {
            var dataViewBinding = new DataViewBindingEx();

            // Invite-friend and ordinary gift models share the GiftListItem view, so that view has
            // only one factory and one pre-cache entry below.
            dataViewBinding.Bind<InviteFriendItemModel, GiftListItem>();
            dataViewBinding.Bind<GiftItemModel, GiftListItem>();
	        dataViewBinding.Bind<GiftAfterPurchaseItemModel, GiftAfterPurchaseListItem>();
            dataViewBinding.Bind<UserBonusItemModel, UserBonusListItem>();
            dataViewBinding.Bind<CoinsPromoCodeListItemModel, CoinsPromoCodeListItemView>();
            dataViewBinding.Bind<PiggyPromoCodeListItemModel, PiggyPromoCodeListItemView>();
            dataViewBinding.Bind<GemsPromoCodeListItemModel, GemsPromoCodeListItemView>();
            dataViewBinding.Bind<GcpAdViewModel, VideoAdListItemView>();

            dataViewBinding.RegisterViewFactory(() => CreateView<GiftListItem>());
            dataViewBinding.RegisterViewFactory(() => CreateView<GiftAfterPurchaseListItem>());
            dataViewBinding.RegisterViewFactory(() => CreateView<UserBonusListItem>());
            dataViewBinding.RegisterViewFactory(() => CreateView<CoinsPromoCodeListItemView>());
            dataViewBinding.RegisterViewFactory(() => CreateView<PiggyPromoCodeListItemView>());
            dataViewBinding.RegisterViewFactory(() => CreateView<GemsPromoCodeListItemView>());
            dataViewBinding.RegisterViewFactory(() => CreateView<VideoAdListItemView>());

            // Counts are per view type, not per model type, so the six GiftListItem views serve
            // both invite and ordinary gift models.
            dataViewBinding.PreCacheItem<GiftListItem>(6);
            dataViewBinding.PreCacheItem<GiftAfterPurchaseListItem>(4);
            dataViewBinding.PreCacheItem<UserBonusListItem>(4);
            dataViewBinding.PreCacheItem<CoinsPromoCodeListItemView>(4);
            dataViewBinding.PreCacheItem<PiggyPromoCodeListItemView>(4);
            dataViewBinding.PreCacheItem<GemsPromoCodeListItemView>(4);
            dataViewBinding.PreCacheItem<VideoAdListItemView>(1);

            return dataViewBinding;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("GiftFactory");

        /// <summary>
        /// Creates and initializes the view through the UI factory inside a profiling scope; the
        /// scope closes when the using block ends, and its message, which names the view type, goes
        /// to Log.Info.
        /// </summary>
        private T CreateView<T>() where T : IDisposableOwner
        {
            T result;
            using (StopwatchHelper.Profile(string.Format("Create slider view {0} ", typeof(T)), o => Log.Info(o)))
            {
                result = _uiFactory.CreateAndInitialize<T>();
            }
            return result;
        }

        /// <summary>
        /// This binding covers only collectible-card gifts and is kept apart from the main gift
        /// list binding; six card views are pre-cached.
        /// </summary>
        public virtual DataViewBindingEx CreateCardsBinding()
        {
            var dataViewBinding = new DataViewBindingEx();

            dataViewBinding.Bind<CollectiblesCardGiftModel, CollectiblesCardGiftItem>();

            dataViewBinding.RegisterViewFactory(() => CreateView<CollectiblesCardGiftItem>());

            dataViewBinding.PreCacheItem<CollectiblesCardGiftItem>(6);

            return dataViewBinding;
        }

        /// <summary>
        /// Picks the model by coupon group: gift-after-purchase, then collectible card, otherwise a
        /// friend gift; every returned model starts as not collected.
        /// </summary>
        public virtual IGiftItemModel CreateModel(Coupon c, Dictionary<string, string> friendNamesById)
        {
            // A name from friendNamesById wins. When the lookup gives null, first and last names
            // are trimmed, joined by a space and trimmed again, so first " Ann" with a null last
            // name gives "Ann", and two nulls give an empty string.
            var friendName = friendNamesById.GetWithDefault(c.senderSnId) ??
                             string.Format("{0} {1}",
                                 c.senderFirstName == null ? string.Empty : c.senderFirstName.Trim(),
                                 c.senderLastName == null ? string.Empty : c.senderLastName.Trim())
                                 .Trim();

            // Gift-after-purchase models get no friend name and no avatar.
            if (c.groupId == CouponGroupKind.GiftAfterPurchase.Id)
            {
                return new GiftAfterPurchaseItemModel(c)
                {
                    CollectedState = FriendGiftCollectState.NotCollected
                };
            }

            if (c.groupId == CouponGroupKind.CollectiblesCard.Id)
            {
                return new CollectiblesCardGiftModel(c, friendName)
                {
                    CollectedState = FriendGiftCollectState.NotCollected,
                };
            }
            
            // Sending back is allowed only when the gift manager (by coupon kind) and today's
            // stats (by coupon group) both allow a gift to the sender; a refusal from either gives
            // CantSend.
            return new GiftItemModel(_userAvatarProvider.GetSocialUserAvatar(c.senderSnId), c, friendName)
            {
                CollectedState = FriendGiftCollectState.NotCollected,
                SendState = _giftManager.CanSendGiftTo(CouponKind.GetCouponKindById(c.typeId), c.senderSnId) && _userCouponStatsService.CanSendGiftTo(CouponGroupKind.GetCouponGroupKindById(c.groupId), c.senderSnId)
                                ? FriendGiftSendState.CanSend
                                : FriendGiftSendState.CantSend
            };
        }
    }
}
