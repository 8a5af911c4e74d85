/*
 * Sends and collects gift coupons through a gift API and remembers in memory which friends have
 * been sent gifts by this instance; nothing ever removes those entries. Collecting redeems a
 * coupon token and then gains its reward, while collecting all joins the coupon list with the
 * coupons whose gain succeeded. Sending calls the API, records the recipients and then asks the
 * social network to invite them. Defined CouponType ids up to Spins10 are tracked in one shared
 * set, and other kinds are tracked per kind id. Both collections are guarded by locking the shared
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using XLog;

namespace BRITEVEX.Shared.Gifts.Facade
{
    public class GiftManager
	{
		public GiftManager(GameSession gameSession, ISocialNetwork socialNetwork, IGiftApi giftApi)
		{
			_gameSession = gameSession;
			_socialNetwork = socialNetwork;_giftApi = giftApi;
		}

		/// <summary>
		/// The reward is gained with the token returned by collection, not with the caller's token.
		/// A null collect result throws ApiResponseException, and a failed gain propagates to the
		/// caller.
		/// </summary>
		public async Task<Tuple<GainResponse, CouponData<CouponLight>>> CollectGift(string couponToken)
		{
			Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Collect gift from couponToken {0}", couponToken));
			CollectedCouponInfo collected = await _giftApi.CollectGift(couponToken).ConfigureAwait(false);
			CouponData<CouponLight> coupon = collected == null ? null : new CouponData<CouponLight>(new CouponLight { couponToken = collected.token }, null);
			if (coupon == null || coupon.Data == null)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Api, string.Format("Unable to collect gift from token {0}", couponToken));
				throw new ApiResponseException("coupon is null");
			}

			var gain = await _giftApi.GainGift(coupon.Data.couponToken).ConfigureAwait(false);
			return new Tuple<GainResponse, CouponData<CouponLight>>(gain, coupon);
		}

		public async Task<CollectAllModel> CollectAllGifts()
		{
			Log.Info(LogCategory.Feature | LogCategory.Api, "Collecting all gifts...");
			var collectAllResult = await _giftApi.CollectAllGifts();
			var gain = await _giftApi.GainAllCoins();

		    // The inner join keeps only coupons whose token matches a gained coupon with status 1,
		    // and a null collected_coupons yields an empty array. For example, collecting A, B and
		    // C while gaining A (status 1) and B (status 0) gives [A].
		    var res = collectAllResult.Data.Join((gain.collected_coupons??new CollectedCoupon[0])
		        .Where(t => t.status == 1),
		        c => c.couponToken,
		        collectedCoupon => collectedCoupon.token,
		        (c, collectedCoupon) => c);

			return new CollectAllModel(
                new CouponData<Coupon[]>(
				    res.ToArray(),
				    collectAllResult.CollectData),
				gain.total_collected_rewards);
		}

		/// <summary>
		/// Returns true only if no CouponType gift has been sent to this friend through
		/// SendGiftInternal.
		/// </summary>
		public bool CanSendGiftTo(string friendSnId)
		{
			lock (_recievers)
			{
				return !_recievers.Contains(friendSnId);
			}
		}

		public bool CanSendGiftTo(CouponKind giftKind, string friendSnId)
		{
			// A null kind, or a defined CouponType id not above Spins10, is checked against the
			// shared set. Other kinds pass when nothing of that kind id has been sent to the
			// friend, including when the kind has never been sent at all.
			if (giftKind == null || Enum.IsDefined(typeof(CouponType), giftKind.Id) && giftKind.Id <= (int)CouponType.Spins10)
			{
				return CanSendGiftTo(friendSnId);
			}
			lock (_recievers)
			{
				HashSet<string> recievers;
				return !_recieversByKind.TryGetValue(giftKind.Id, out recievers) || !recievers.Contains(friendSnId);
			}
		}

		public async Task SendGiftWithData(CouponKind giftKind, IEnumerable<string> recievers, int[] data)
		{
			Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Sending gift {0} with data {1}", giftKind, data == null ? string.Empty : String.Join(",", data)));
			// Copies only the Id and the names from the session profile, or passes null when there
			// is no profile.
			var profile = _gameSession.SocialNetworkProfile == null ? null : new global::SocialNetwork.Features.SocialNetworkUser { Id = _gameSession.SocialNetworkProfile.Id, FirstName = _gameSession.SocialNetworkProfile.FirstName, LastName = _gameSession.SocialNetworkProfile.LastName };
			CouponLight couponModel = await _giftApi.SendGiftWithData(giftKind.Id, profile, recievers, data).ConfigureAwait(false);
			if (couponModel == null)
			{
				throw new AppException("Response data is malformed");
			}
			// Recipients are recorded only after the API returns a coupon, so a failed send leaves
			// them eligible. Because the invite happens afterwards, a failed invite still leaves
			// them marked as sent.
			lock (_recievers)
			{
				HashSet<string> sent;
				if (!_recieversByKind.TryGetValue(giftKind.Id, out sent))
				{
					sent = new HashSet<string>();
					_recieversByKind[giftKind.Id] = sent;
				}
				foreach (string reciever in recievers)
				{
					sent.Add(reciever);
				}
			}
			Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Invite friends {0}", String.Join(",", recievers)));
			// Only AppException from the invite is logged and swallowed; any other exception
			// reaches the caller after the recipients have already been recorded.
			try
			{
				await _socialNetwork.InviteFriendsAsync(GetAppRequestText(giftKind), recievers).ConfigureAwait(false);
			}
			catch (AppException e)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Api, string.Format("Unable to invite friends {0}", String.Join(",", recievers)), e);
			}
		}

		public Task SendGift(CouponKind giftKind, string reciever)
		{
			// Ids that match CouponType up to Spins10 take the typed path with its per-type text.
			// Every other kind goes through SendGiftWithData with no data and is tracked per kind.
			if (Enum.IsDefined(typeof(CouponType), giftKind.Id) && giftKind.Id <= (int)CouponType.Spins10)
			{
				return SendGift((CouponType)giftKind.Id, reciever);
			}
			return SendGiftWithData(giftKind, new[] { reciever }, null);
		}

		public Task GiftBack(CouponType giftType, string reciever)
		{
			return SendGiftInternal(giftType, GetGiftBackText(giftType), new[] { reciever });
		}

		public Task GiftBack(CouponType giftType, IEnumerable<string> recievers)
		{
			return SendGiftInternal(giftType, GetGiftBackText(giftType), recievers);
		}

		public Task SendGift(CouponType giftType, IEnumerable<string> recievers)
		{
			return SendGiftInternal(giftType, GetAppRequestText(giftType), recievers);
		}

		public Task SendGift(CouponType giftType, string reciever)
		{
			return SendGiftInternal(giftType, GetAppRequestText(giftType), new[] { reciever });
		}

		/// <summary>
		/// The notification text is computed as an argument before this runs, so an unsupported
		/// type throws before any API call.
		/// </summary>
		private async Task SendGiftInternal(CouponType giftType, string notificationText, IEnumerable<string> recievers)
		{
			Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Sending gift {0} with text {1}", giftType, notificationText));
			CouponLight couponModel = await _giftApi.SendGift((int)giftType, _gameSession.SocialNetworkProfile == null ? null : new global::SocialNetwork.Features.SocialNetworkUser { Id = _gameSession.SocialNetworkProfile.Id, FirstName = _gameSession.SocialNetworkProfile.FirstName, LastName = _gameSession.SocialNetworkProfile.LastName }, recievers).ConfigureAwait(false);
			if (couponModel == null)
			{
				throw new AppException("Response data is malformed");
			}
			lock (_recievers)
			{
				// recievers is enumerated several times, for the API call, for recording, for the
				// log and for the invite, so a lazy sequence is re-evaluated on each pass.
				foreach (string reciever in recievers)
				{
					_recievers.Add(reciever);
				}
			}
			Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Invite friends {0}", String.Join(",", recievers)));
			try
			{
				await _socialNetwork.InviteFriendsAsync(notificationText, recievers).ConfigureAwait(false);
			}
			catch (AppException e)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Api, string.Format("Unable to invite friends {0}", String.Join(",", recievers)), e);
			}
		}

		private string GetGiftBackText(CouponType giftType)
		{
			// Only Coins, Spins5 and Spins10 have thank-you text, and any other type throws
			// NotSupportedException.
			switch (giftType)
			{
			case CouponType.Coins:
				return AppResources.GiftManager_text_ThankYouCoins;
			case CouponType.Spins5:
			case CouponType.Spins10:
				return AppResources.GiftManager_text_ThankYouFreeSpins;
			default:
				throw new NotSupportedException();
			}
		}

		private string GetAppRequestText(CouponKind giftKind)
		{
			// The collectibles card kind gets a localized body text, and every other kind uses its
			// Name as the invite text.
			if (Equals(giftKind, CouponKind.CollectiblesCard))
			{
				return global::BRITEVEX.TextResources.AppResources.GiftManager_text_Body_CollectiblesCard;
			}
			return giftKind.Name;
		}

		private string GetAppRequestText(CouponType giftType)
		{
			switch (giftType)
			{
			case CouponType.Coins:
				return AppResources.GiftManaget_text_FreeCoinsForYou;
			case CouponType.Spins5:
				return AppResources.GiftManager_text_5FreeSpins;
			case CouponType.Spins10:
				return AppResources.GiftManager_text_10FreeSpins;
			default:
				throw new NotSupportedException();
			}
		}

		private readonly GameSession _gameSession;

		private readonly ISocialNetwork _socialNetwork;

		private readonly IGiftApi _giftApi;

		/// <summary>
		/// Friends sent a CouponType gift; its lock also guards _recieversByKind.
		/// </summary>
		private readonly HashSet<string> _recievers = new HashSet<string>();

		/// <summary>
		/// Maps a kind id to the friends sent that kind, with each set created on the first send of
		/// that kind.
		/// </summary>
		private readonly Dictionary<int, HashSet<string>> _recieversByKind = new Dictionary<int, HashSet<string>>();

		private static readonly Logger Log = LogManager.Default.GetLogger("GiftManager");
	}
}
