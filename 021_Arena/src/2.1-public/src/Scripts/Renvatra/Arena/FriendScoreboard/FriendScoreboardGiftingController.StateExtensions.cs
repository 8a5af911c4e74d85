/*
 * Works out, for the chosen friend, the three gifting states the popup shows. UpdateGiftingStates
 * refreshes coupon stats first, then derives the coins, mystery gift and SlotoCards states. The
 * SlotoCards step also fetches tradables and caches them in _slotoCardsTradablesModel for the
 * later card picker.
 */
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Promotions.Model;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Collectibles.Controller;
using BRITEVEX.SlotoCards.API.Model;
using Linq.Extras;
using BRITEVEX.FriendScoreboard.API.Model;
using BRITEVEX.SlotoCards.API.Service;

namespace BRITEVEX.Arena.FriendScoreboard
{
	public partial class FriendScoreboardGiftingController
	{
		private async Task UpdateGiftingStates()
		{
			// Refresh runs before the getters so limits and sent counts are current. Only the
			// mystery gift info receives its result; the other two states read whatever the
			// service holds.
			var refreshSucceeded = await _userCouponStatsService.Refresh();

			_sendCoinsState = GetSendCoinsState();
			_sendMysteryGiftInfo = GetSendMysteryGiftInfo(refreshSucceeded);
			_sendSlotoCardsState = await GetSendSlotoCardsState();
		}
		
		private async Task<SendSlotoCardsState> GetSendSlotoCardsState()
		{
			if (!_collectiblesService.IsFeatureOnAndReady)
			{
				return SendSlotoCardsState.Unavailable;
			}
			_slotoCardsTradablesModel = await _cardsTradablesService.GetTradablesInfo();
			// Checked after the await: if the controller stopped meanwhile, NoDuplicate is
			// returned and no further state is read.
			if (!IsControllerAlive || !(_slotoCardsTradablesModel.HasTradableDuplicates))
			{
				return SendSlotoCardsState.NoDuplicate;
			}

			var sendLimit = _userCouponStatsService.GetSendLimit(CouponKind.CollectiblesCard);
			var giftSentCount = _userCouponStatsService.GetSentStatus(CouponKind.CollectiblesCard);
			// Example: with a limit of 5 and 5 cards already sent, the state is MaxedOut even if
			// this friend got none.
			if (giftSentCount >= sendLimit)
			{
				return SendSlotoCardsState.MaxedOut;
			}

			if (CanSendSlotoCard(_parameters.GiftRecipient.SocialNetworkId))
			{
				return SendSlotoCardsState.CanSend;
			}
			return SendSlotoCardsState.AlreadySent;
		}
		
		private SendCoinsState GetSendCoinsState()
		{
			if (CanSendFreeCoins(_parameters.GiftRecipient.SocialNetworkId))
			{
				return SendCoinsState.CanSend;
			}
			return SendCoinsState.AlreadySent;
		}
	}
}
