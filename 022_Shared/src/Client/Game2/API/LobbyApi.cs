/*
 * Sends payment-transaction and gift (coupon) requests to the lobby server and returns the typed
 * replies. Each method wraps its parameters in a lambda and passes it, with an RPC name, to
 * MakeRequest or MakeRequestSafe. Session and device values are therefore read only when the
 * helper invokes the lambda, not when the method is called. Coupon list and collect calls use
 * MakeRequestSafe with ApiRequestManager.IgnorableErrorCodes, then cast the result to
 * CouponsUniformResponse to split the payload from the collect data.
 */
using BRITEVEX.Shared.API.Model.Gifts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Core.Client.Etw;
using BRITEVEX.Core.Client.Interfaces;
using BRITEVEX.Core.Client.Providers;
using BRITEVEX.Core.Metrics;
using BRITEVEX.Facebook;
using BRITEVEX.Server.Client.Cache;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.LiveOps.PiggyBank;
using BRITEVEX.Shared.Client;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Utils;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Contest.Client.Model;
using BRITEVEX.Shared.LiveOps.PersonalOffers.Model;
using BRITEVEX.Shared.Client.Store;
using BRITEVEX.Shared.Galleries.Model;
using BRITEVEX.Shared.API.Requests;
using BRITEVEX.Shared.LiveOps;
using BRITEVEX.Shared.Users.Model;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Client.Cheat.Model;
using BRITEVEX.Shared.Monetization.Model;

namespace BRITEVEX.Shared.API
{
	public partial class LobbyApi : LobbyRawApi

		, IPersonalOffersServiceApi
		, IPiggyBankServiceApi
		, IPromotionsApi
		, IPaymentServiceApi
		, IGiftApi
		, IContestApi
	{
		public async Task<TransactionStatusResponse> GetTransactionStatus( string transactionId )
		{
			// apiVersion is "2.1" only for AndroidAmazon and "2.0" for every other platform.
			// paymentMethodId is sent as the integer value of the enum that GetPaymentMethod
			// returns for the session's client type.
			Func<object> requestParams = () => new Dictionary<string, string>()
			{
				{ "apiVersion", this._deviceInfo.ServerPlatformType == ServerPlatformType.AndroidAmazon ? "2.1" : "2.0" },
				{ "userId", this._gameSession.Session.UserId },
				{ "sessionId", this._gameSession.Session.SessionId },
				{ "transactionId", transactionId },
				{ "paymentMethodId", ((int)GetPaymentMethod( this._gameSession.Session.ClientType )).ToString()},
			};

			// Transaction calls are sent with encrypt set to true, while the gift send and gain
			// calls pass false.
			var response = await this.MakeRequest<TransactionStatusResponse>(GetTransactionStatusRpc, requestParams, encrypt: true).ConfigureAwait( false );
			return response;
		}

		/// <summary>
		/// The recovery flag is sent as lowercase text, so true becomes "true".
		/// </summary>
		public async Task<TransactionStatusResponse> CreateTransaction( string transactionId, IDictionary<string, string> storeSpecificParams, bool recoveryFlow )
		{
			Func<object> requestParams = () => {
				var @params = new Dictionary<string, string>()
				{
					{ "apiVersion", this._deviceInfo.ServerPlatformType == ServerPlatformType.AndroidAmazon ? "2.1" : "2.0" },
					{ "userId", this._gameSession.Session.UserId },
					{ "sessionId", this._gameSession.Session.SessionId },
					{ "recovery", recoveryFlow.ToString().ToLowerInvariant() },
					{ "paymentMethodId", ((int)GetPaymentMethod( this._gameSession.Session.ClientType )).ToString()},
				};

				// A null or empty transactionId leaves out the transactionTicket key altogether
				// rather than sending an empty value.
				if ( !string.IsNullOrEmpty( transactionId ) )
				{
					@params[ "transactionTicket" ] = transactionId;
				}

				// Store-specific entries are applied last and overwrite any base key with the same
				// name, such as "userId". A null dictionary would throw when the lambda runs.
				foreach ( var storeSpecificParam in storeSpecificParams )
				{
					@params[ storeSpecificParam.Key ] = storeSpecificParam.Value;
				}

				return @params;
			};

			var response = await this.MakeRequest<TransactionStatusResponse>(UpdateTransactionRpc, requestParams, encrypt: true).ConfigureAwait( false );
			return response;
		}

		/// <summary>
		/// Uses the same UpdateTransactionRpc as CreateTransaction, but sends no apiVersion or
		/// recovery flag and adds the game's appId instead.
		/// </summary>
		public async Task<TransactionStatusResponse> CreateB2BTransaction()
		{
			Func<object> requestParams = () => {
				var @params = new Dictionary<string, string>()
				{
					{ "userId", this._gameSession.Session.UserId },
					{ "sessionId", this._gameSession.Session.SessionId },
					{ "paymentMethodId", ((int)GetPaymentMethod( this._gameSession.Session.ClientType )).ToString()},
					{ "appId" , this._deviceInfo.GameAppId }
				};
				return @params;
			};

			var response = await this.MakeRequest<TransactionStatusResponse>(UpdateTransactionRpc, requestParams, encrypt: true).ConfigureAwait( false );
			return response;
		}

		public async Task<LucyGiftCollectResponse> TryUnlockGift( )
		{
			// The request body is an empty dictionary, so no session fields are attached here.
			Func<object> requestParams = () => new Dictionary<string, string>()
			{
			};
			// Unlike the other calls, this await has no ConfigureAwait(false), so the continuation
			// resumes on the captured context.
			var response = await this.MakeRequest<LucyGiftCollectResponse>(LobbyRawApi.VsServerGiftRpc, requestParams, encrypt: false);
			return response;
		}

		public async Task<CouponData<IReadOnlyList<Coupon>>> GetGifts()
		{
			Func<object> requestParams = () => new CouponsRequest();

			// The cast requires MakeRequestSafe to return a CouponsUniformResponse. Any other
			// result type throws InvalidCastException instead of returning null.
			var response = (CouponsUniformResponse<Coupon[]>)await MakeRequestSafe<Coupon[]>(GetGiftsRpc, requestParams, true, ApiRequestManager.IgnorableErrorCodes).ConfigureAwait( false );
			return new CouponData<IReadOnlyList<Coupon>>(response.Data, response.CollectData);
		}

		public async Task<CouponLight> SendGift(CouponType giftType, SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo userProfile, IEnumerable<string> recieversId)
		{
			// The receiver ids are joined with commas, so ["a","b"] becomes "a,b" and an empty
			// sequence becomes "".
			Func<object> requestParams = () =>
			new CreateAndSendGiftRequest()
			{
				couponTypeId = giftType,
				client_type_id = this._gameSession.Session.ClientType,
				user_id = _gameSession.Session.UserId,
				sessionId = _gameSession.Session.SessionId,
				session_id = _gameSession.Session.SessionId,
				userSnId = _gameSession.Session.UserSnId,
				userFirstName = userProfile.FirstName,
				userLastName = userProfile.LastName,
				version = _deviceInfo.ApplicationVersion,
				recieversCSL = string.Join(",", recieversId)
			};

			var response = await this.MakeRequest<CouponLight>(SendGiftRpc, requestParams, false).ConfigureAwait( false );
			return response;
		}

		public async Task<CouponData<CouponLight>> CollectGift(string couponToken)
		{
			// When the session has no UserSnId, the user id is sent in its place.
			Func<object> requestParams = () =>
			new CollectGiftRequest()
			{
				couponToken = couponToken,
				client_type_id = _gameSession.Session.ClientType,
				user_id = _gameSession.Session.UserId,
				sessionId = _gameSession.Session.SessionId,
				session_id = _gameSession.Session.SessionId,
				userSnId = _gameSession.Session.UserSnId ?? _gameSession.Session.UserId,
				version = _deviceInfo.ApplicationVersion
			};

			// The result is unwrapped the same way as in GetGifts, so the returned CouponData
			// carries both the collected coupon and the server's collect data.
			var response = (CouponsUniformResponse<CouponLight>)await MakeRequestSafe<CouponLight>(CollectGiftRpc, requestParams, false, ApiRequestManager.IgnorableErrorCodes).ConfigureAwait( false );
			return new CouponData<CouponLight>(response.Data, response.CollectData);
		}

		public async Task<CouponData<Coupon[]>> CollectAllGifts()
		{
			Func<object> requestParams = () =>
			new CollectAllGiftsRequest();

			// Collects every pending coupon in one request. The response has the same coupon-array
			// shape as GetGifts.
			var response = (CouponsUniformResponse<Coupon[]>)await MakeRequestSafe<Coupon[]>(CollectAllGiftsRpc, requestParams, true, ApiRequestManager.IgnorableErrorCodes).ConfigureAwait( false );
			return new CouponData<Coupon[]>(response.Data, response.CollectData);
		}

		public async Task<GainResponse> GainGift( string couponToken )
		{
			// The token is sent under p_coupon_token. Unlike the send and collect requests, this
			// one carries no social-network id.
			Func<object> requestParams = () =>
			new GainGiftRequest()
			{
				p_coupon_token = couponToken,
				client_type_id = _gameSession.Session.ClientType,
				user_id = _gameSession.Session.UserId,
				sessionId = _gameSession.Session.SessionId,
				session_id = _gameSession.Session.SessionId,
				version = _deviceInfo.ApplicationVersion
			};

			var response = await this.MakeRequest<GainResponse>(GainGiftRpc, requestParams, false).ConfigureAwait( false );
			return response;
		}
	}
}
