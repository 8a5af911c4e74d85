/*
 * Sends collectible card gifts to chosen friends, branching on album version. Albums at or above
 * SlotoCardsV2Settings.MinimumSupportedAlbum hand card selection to the SM.SlotoCardsV2 event-bus
 * command through GenericCommandProxy. Older albums open a CollectiblesDuplicatesSendController,
 * send the picked card ids through GiftManager and lower each card's count. Both paths hide the
 * popup while the nested flow runs and return the number of friends served, or zero when nothing
 * was sent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Session;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCardsV2.API.Model;
using BRITEVEX.SlotoCardsV2.API.SendGift;
using BRITEVEX.Analytics;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Collectibles.Controller;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Loading.Controller;
using BRITEVEX.Social.Avatar;
using SocialNetwork;
using XLog;
using Linq.Extras;
using SYDENOR.Common.Model;

namespace BRITEVEX.Shared.Gifts.Controller
{
    public class SendCardGiftController : SendGiftController
    {
        private readonly PresetCardInfo _cardToSelect;
        private readonly int[] _albumIds;
        /// <summary>
        /// Routes event-bus commands by topic and name for the V2 path.
        /// </summary>
        private readonly GenericCommandProxy _genericCommandProxy;

        public SendCardGiftController(SendCardsParameters parameters, ISocialNetwork socialNetwork, ISocialUserAvatarProvider userAvatarProvider, RenvatraAnalytics analytics, IExecutionStrategies executionStrategies, IRemoteAssetsHandler assetsHandler, GiftManager giftManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, FriendsAndGiftsTriggerSettings settings, IInviteFriendsApi inviteFriendsApi, ICommandFactory commandFactory, IUserCouponStatsService userCouponStatsService, ControllerFactory controllerFactory, ILoginModeProvider loginModeProvider, GenericCommandProxy genericCommandProxy) : base(
            parameters, socialNetwork, userAvatarProvider, analytics, executionStrategies, assetsHandler, giftManager, uiFactory, loadingOverlayFactory, settings, inviteFriendsApi, commandFactory, userCouponStatsService, controllerFactory, loginModeProvider)
        {
            _cardToSelect = parameters.CardToSelect;
            _albumIds = parameters.AlbumIds;
            _genericCommandProxy = genericCommandProxy;
        }

        public class SendCardsParameters : Parameters
        {
            public readonly PresetCardInfo CardToSelect;
            public readonly int[] AlbumIds;

            /// <summary>
            /// Coupon kind and group are fixed to CollectiblesCard, and isLoopProcess defaults to
            /// true.
            /// </summary>
            public SendCardsParameters(int[] albumIds, PresetCardInfo cardToSelect = null, bool isLoopProcess = true)
                : base(CouponKind.CollectiblesCard, CouponGroupKind.CollectiblesCard, null, false, isLoopProcess)
            {
                AlbumIds = albumIds;
                CardToSelect = cardToSelect;
            }

            /// <summary>
            /// Empty holds no album ids, so the V2 check fails and the older path runs.
            /// </summary>
            public static readonly SendCardsParameters Empty = new SendCardsParameters(Array<int>.Empty);
        }

        protected override async Task<int> ProcessImplForGifts(string[] friendsIds)
        {
            var processed = 0;
            // A single album at or above the minimum is enough to send the whole gift down the V2
            // path.
            if (_albumIds.Any((a) => a >= SlotoCardsV2Settings.MinimumSupportedAlbum))
            {
                processed = await ProcessSlotoCardsV2Gifts(friendsIds);
            }
            else
            {
                Popup.Hidden = true;
                var parameters = new CollectiblesDuplicatesSendController.Parameters(_albumIds,
                    _cardToSelect?.SelectedCardId ?? -1);

                OperationResult<CardModel[]> operation;
                try
                {
                    operation = await this.CreateAndAddController<CollectiblesDuplicatesSendController, CardModel[]>(ControllerFactory,
                        LoadingOverlayFactory, (cf) => cf.CreateEx<CollectiblesDuplicatesSendController>(parameters));
                }
                finally
                {
                    // The finally block brings the popup back even if creating the child
                    // controller throws.
                    Popup.Hidden = false;
                }

                // Nothing is sent unless the child finished and this controller is still alive.
                if (operation.IsCompleted && IsControllerAlive)
                {
                    // The overlay stays up only while the send request is awaited.
                    using (LoadingOverlayFactory.Show(ViewContext))
                    {
                        // All selected card ids go to the whole friendsIds array in one call.
                        await GiftManager.SendGiftWithData(GiftType, friendsIds, operation.Result.Select(x => x.Id).ToArray(operation.Result.Length));
                    }
                    //remove sent items from card view
                    foreach (CardModel sentCard in operation.Result)
                    {
                        sentCard.Count--;
                    }
                    // Every friend counts as served, whatever the number of cards.
                    processed = friendsIds.Length;
                }
            }
            return processed;
        }

        private async Task<int> ProcessSlotoCardsV2Gifts(string[] friendsIds)
        {
            Popup.Hidden = true;

            // Only the first album id is passed on; the Any check above guarantees the array is
            // non-empty here.
            var sendCardGiftContext = new SendCardGiftContext(ViewContext, this, _albumIds[0], _cardToSelect, friendsIds);
            // The V2 command's result is cast to int[] of collected cards.
            var collectedCards = (int[])await _genericCommandProxy.Execute("SM.SlotoCardsV2",
                "ShowCardsDuplicatesForGift", sendCardGiftContext);

            Popup.Hidden = false;

            // A null or empty card list means no gift was sent, giving 0; otherwise every friend
            // counts.
            return collectedCards.IsNullOrEmpty() ? 0 : friendsIds.Length;
        }
    }
}
