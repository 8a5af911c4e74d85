/*
 * Holds LobbyApi's gift and contest calls. Each method passes an RPC name and a lambda that builds
 * the request to MakeRequest or MakeContestRequest, then awaits it with ConfigureAwait(false), so
 * the code after the await may run off the caller's context. Session identifiers come from
 * _gameSession and the app version from _deviceInfo. GetContests and GetContest change the reply
 * before returning it; every other method returns the response unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using SG.Protocol;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Giveaway;
using BRITEVEX.Shared.API.Model.Inbox;
using BRITEVEX.Shared.API.Model.InitialScreens;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.API.Model.Promotions;
using BRITEVEX.Shared.API.Model.Tournaments;
using BRITEVEX.Shared.API.Model.User;
using BRITEVEX.Shared.API.Model.Withdrawal;
using BRITEVEX.Shared.API.Monitor;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Offerwalls;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.ShareAndGet.Model;
using BRITEVEX.Shared.Tournaments.Model;
using XLog;

namespace BRITEVEX.Shared.API
{
	public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi,
		IGiftApi, IContestApi
	{
		/// <summary>
		/// Sends only the coupon token over the VsServerGiftRpc channel.
		/// </summary>
		public async Task<GainResponse> ClaimGift(string couponToken)
		{
			var response = await MakeRequest<GainResponse>(VsServerGiftRpc, () => new GainRequest {couponToken = couponToken}).ConfigureAwait(false);
			return response;
		}

		/// <summary>
		/// Uses the same RPC as ClaimGift but sends a request with no parameters.
		/// </summary>
		public async Task<GainAllCoinsResponse> ClaimHourGift()
		{
			var response = await MakeRequest<GainAllCoinsResponse>(VsServerGiftRpc, () => new GainAllCoinsRequest()).ConfigureAwait(false);
			return response;
		}

		public async Task<CreateShareGiftResponse> CreateShareGift(SharingEvent sharingId)
		{
			// The sharing event enum is sent as its integer value, together with the client type,
			// user id, session id and application version.
			var response = await MakeRequest<CreateShareGiftResponse>(VsServerGiftRpc, () => new CreateShareGiftRequest
			{
				p_event_type_id = (int) sharingId,
				client_type_id = _gameSession.Session.ClientType,
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				version = _deviceInfo.ApplicationVersion
			}).ConfigureAwait(false);
			return response;
		}

		public async Task<CouponLight> CreateGift(CouponType giftType, SocialNetworkUserInfo userProfile)
		{
			// The session id is sent twice, under both sessionId and session_id. isSharing is
			// always true. userProfile is dereferenced inside the lambda, so a null profile throws
			// when the request is built.
			var response = await MakeRequest<CouponLight>(CreateGiftRpc, () => new CreateGiftRequest
			{
				couponTypeId = giftType,
				client_type_id = _gameSession.Session.ClientType,
				user_id = _gameSession.Session.UserId,
				sessionId = _gameSession.Session.SessionId,
				session_id = _gameSession.Session.SessionId,
				userSnId = _gameSession.Session.UserSnId,
				userFirstName = userProfile.FirstName,
				userLastName = userProfile.LastName,
				version = _deviceInfo.ApplicationVersion,						
				isSharing = true
			}).ConfigureAwait(false);
			return response;
		}

		public async Task<Tuple<ContestResult[], DateTime>> GetContests()
		{
			// The user info is cloned, so the request carries a copy rather than the session's own
			// object.
			var response =
				await MakeContestRequest<List<ContestResult>>(GetContestListDtoRpc, () => new GetContestsInfoRequest
				{
					userInfo = _gameSession.UserInfo.Clone(),
					client_type_id = _gameSession.Session.ClientType,
					user_id = _gameSession.Session.UserId,
					session_id = _gameSession.Session.SessionId
				}, true).ConfigureAwait(false);

			// The list is copied to an array and paired with DateTime.Now, the local time at which
			// the response arrived.
			return new Tuple<ContestResult[], DateTime>(response.ToArray(), DateTime.Now);
		}


		public async Task<ContestInfoResponse> GetContest(long contestId, int gameSubTypeId, bool withHighscores, bool withPrizes, int nextUsersLimit)
		{
			// The session is read once into a local, so every id in the request comes from the
			// same session object.
			var serverSession = _gameSession.Session;
			var response =
				await MakeContestRequest<ContestInfoResponse>(GetContestInfoDtoRpc, () => new GetContestsInfoRequest
				{
					contestInstanceId = contestId,
					includeTargetScores = withHighscores,
					includePrizesDistribution = withPrizes,
					user_id = serverSession.UserId,
					user_sn_id = serverSession.UserSnId,
					userId = serverSession.UserId,
					session_id = serverSession.SessionId,
					showOtherContests = true,
					showContestInfo = true,
					gameTypeId = 2,
					highScoresLimit = 3,
					nextUsersLimit = nextUsersLimit,
					userLevel = _gameSession.UserInfo.level,
					gameSubTypeId = gameSubTypeId
				}, true).ConfigureAwait(false);

			// The reply's Id is overwritten with the requested contest id.
			response.Id = contestId;

			// When the server sends no user info, a placeholder is put in its place. It has the
			// Player_Me name and rank -1, and saImageIndex is null for social-network logins and 1
			// otherwise.
			response.userInfoDto = response.userInfoDto ?? new UserInfoDto
			{
				firstName = AppResources.Player_Me,
				rank = -1,
				saImageIndex = (_gameSession.LoginMode == LoginMode.SocialNetwork) ? null : (int?)1,
				userSnId = _gameSession.Session.UserSnId
			};
			return response;
		}

		public async Task<GetTournamaniaSettingsResponse> GetTournamaniaSettings()
		{
			var response = await MakeRequest<GetTournamaniaSettingsResponse>(GetContestSettingsRpc, () => new GetTournamaniaSettingsRequest(), true).ConfigureAwait(false);
			return response;
		}

		/// <summary>
		/// Requests the full winnings history, with no starting time.
		/// </summary>
		public async Task<ContestWinningsResponse> GetWinningsHistory()
		{
			var response = await MakeRequest<ContestWinningsResponse>(GetWinningsHistoryRpc, () => new GetWinningsHistoryFromRequest
			{
				user_id = _gameSession.Session.UserId,
				userId = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId
			}, true).ConfigureAwait(false);
			return response;
		}

		/// <summary>
		/// Uses the same RPC and request type as GetWinningsHistory, but sets
		/// historySinceTsInMillis to time, returns ContestWinningResponse and passes no third
		/// argument.
		/// </summary>
		public async Task<ContestWinningResponse> GetWinningsHistoryFromTime(long time)
		{
			var response = await MakeRequest<ContestWinningResponse>(GetWinningsHistoryRpc, () => new GetWinningsHistoryFromRequest
			{
				user_id = _gameSession.Session.UserId,
				userId = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				historySinceTsInMillis = time
			}).ConfigureAwait(false);
			return response;
		}
	}
}
