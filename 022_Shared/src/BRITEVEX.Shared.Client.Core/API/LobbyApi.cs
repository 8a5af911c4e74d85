/*
 * Wraps lobby server calls for device identification, friend highscores, user messages, client
 * event notices and payments. Each method passes a delegate that builds its request to MakeRequest
 * or MakeRequestSafe, inherited from the base class, and most requests carry the user and session
 * ids of the current game session. The payment calls send string dictionaries with apiVersion
 * "2.0". Most calls use ConfigureAwait(false); GetTodayReceivers does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using XLog;
using SYDENOR.Common;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Leaderboard;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Identification;
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.API
{
	public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi, IGiftApi, IContestApi
	{
		public async Task VendorInitializedData(string supplierId, string vendorId)
		{
			var idRequest = new UpdateMobileUserInfoRequest
			{
				supplier_id = supplierId,
				vendor_id = vendorId,
				guid = _appSettings.Guid.Value,
			};
			// The identification service fills the request before it is sent, and the delegate
			// below returns this same object, so any fields added here are part of the request.
			await _idService.FillIdentificationAsync(idRequest);
			await this.MakeRequest(CommonRpc, () => idRequest).ConfigureAwait(false);
		}

	    public async Task<IReadOnlyList<UserHighscore>> GetHighscores(IEnumerable<string> ids)
	    {
	        var request = new GetHighscoresRequest {user_id = _gameSession.Session.UserId, 
				session_id = _gameSession.Session.SessionId, 
				friend_ids = String.Join(",", ids) };
			var highscores = await this.MakeRequest<Dictionary<string, UserHighscore>>
				(CommonRpc, () => request).ConfigureAwait(false);
            // Only the dictionary values are kept, in the dictionary's enumeration order, and the
            // keys are dropped.
            return new List<UserHighscore>(highscores.Values);
	    }

		public async Task<IReadOnlyList<string>> GetTodayReceivers()
		{
			var receiversString = await this.MakeRequest<string>(GetTodayReceiversRpc, () => _gameSession.CreateSessionRequest());
			// A null or empty reply gives an empty array; otherwise Split on "" would return one
			// empty entry.
			if (string.IsNullOrEmpty(receiversString))
				return new string[0];
			return receiversString.Split(',');
		}
		
		public async Task<UserMessage[]> EnumerateMessages()
		{
			var messages = await this.MakeRequest<Dictionary<string, object>>(CommonRpc, () => _gameSession.CreateSessionRequest()).ConfigureAwait(false);
			// Only entries whose key parses as an int are treated as messages, so "12" is kept and
			// "count" is dropped. Each kept value is cast to Dictionary<string, object> before
			// mapping, and that cast throws if the value has another type.
			return messages.Where(kv =>
				{
					int temp;
					return int.TryParse(kv.Key, out temp);
				}).Select(kv => _mapper.Map<Dictionary<string, object>, UserMessage>((Dictionary<string, object>) kv.Value)).ToArray();
		}

		public async Task UpdateLastSeenMessage(long messageId)
		{
			await this.MakeRequest(CommonRpc,
				() => new UpdateLastSeenMessageRequest
				{
					user_id = _gameSession.Session.UserId,
					session_id = _gameSession.Session.SessionId,
					last_message_id = messageId
				}).ConfigureAwait(false);
		}

		public async Task NotifyClient(string eventType)
		{
			await this.MakeRequest(NotifyClientRpc, () => new NotifyAboutClientEventRequest
			{
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				event_type = eventType
			}).ConfigureAwait(false);
		}

		public async Task<GetPaymentPageResponse<T>> GetPaymentPage<T>(string userCurrencyCode, PaymentPageType paymentPageType, ScreenResolutionType screenResolutionType, IList<KeyValuePair<string,string>> additionalParams, bool withSilentReconnect)
		{
			return await this.MakeRequest<GetPaymentPageResponse<T>>(GetPaymentPageRpc, () =>
			{
				var result = new Dictionary<string, string>
				{
					{"apiVersion", "2.0"},
					{"userId", _gameSession.Session.UserId},
					{"sessionId", _gameSession.Session.SessionId},
					{"paymentPageType", ((int)paymentPageType).ToString()},
					{"screenResolutionId", ((int)screenResolutionType).ToString()}
				};
				// Extra parameters are written with the indexer, so a key that is already present
				// is overwritten. For example, passing "apiVersion" replaces "2.0". If the list
				// repeats a key, the last pair wins.
				foreach(var pair in additionalParams)
					result[pair.Key] = pair.Value;
				return result;
			}, withSilentReconnect).ConfigureAwait(false);
		}

		public async Task<UniformResponse<TransactionStatusResponse>> CreateTransaction(int paymentPageId, int paymentOptionId, TransactionSourceType transactionSourceType, IList<KeyValuePair<string, string>> additionalParams)
		{
			return await this.MakeRequestSafe<TransactionStatusResponse>(CreateTransactionRpc, () =>
			{
				var result = new Dictionary<string, string>
				{
					{"apiVersion", "2.0"},
					{"userId", _gameSession.Session.UserId},
					{"sessionId", _gameSession.Session.SessionId},
					{"paymentPageId", paymentPageId.ToString()},
					{"paymentOptionId", paymentOptionId.ToString()},
					{"transactionSourceTypeId", ((int)transactionSourceType).ToString()}
				};
				// Same merge rule as the payment page request: caller pairs overwrite the fixed
				// keys.
				foreach (var pair in additionalParams)
					result[pair.Key] = pair.Value;
				return result;
			}, false, -1, -6, -14, -16, -706, -201).ConfigureAwait(false);
		}

		/// <summary>
		/// The transaction id passed in is sent as the request's transactionTicket field.
		/// </summary>
		public async Task<TransactionStatusResponse> GetTransactionStatus(string transactionId)
		{
			return await this.MakeRequest<TransactionStatusResponse>(GetTransactionStatusRpc, () => new GetTransactionStatusRequest
			{
				userId = _gameSession.Session.UserId,
				sessionId = _gameSession.Session.SessionId,
				transactionTicket = transactionId
			}).ConfigureAwait(false);
		}
	}
}
