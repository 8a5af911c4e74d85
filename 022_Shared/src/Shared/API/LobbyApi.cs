/*
 * Builds request objects for lobby server calls (triggered offers, offer purchases, piggy bank
 * queries, promotions, ad creative updates and feature loading) and passes them with an RPC
 * identifier to MakeRequest or MakeRequestSafe. Every method passes a producer delegate rather
 * than a finished object, so session and device values are read only when that delegate runs.
 * Identity fields depend on the session's login mode: in standalone mode the plain user id is also
 * sent as the social-network id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common;
using Evtero;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Adx;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using System.Collections.Generic;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.API.Model.LevelRewards;
using BRITEVEX.Shared.API.Model.Notifications;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.API {
	public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi, IGiftApi, IContestApi {
		
		/// <summary>
		/// Sends a trigger event with the candidate offer ids joined by commas, so ids 3 and 7
		/// travel as "3,7"; the reply comes back wrapped in a UniformResponse.
		/// </summary>
		private async Task<UniformResponse<GameOfferResponse>> HandleTriggeredEvent(TriggerType triggerType, IEnumerable<long> offerIds ) {

			Func<object> dtoProducer = () => new HandleTriggeredEventRequest() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				
				trigger_type = triggerType,
				
				sn_type = _gameSession.LoginMode == LoginMode.Standalone ? CredentialType.Silent : CredentialType.Facebook,
				
				game_type = 2,
				
				offer_ids = string.Join( ",", offerIds ),
				
				client_type_id = _gameSession.Session.ClientType,
				platform_type_id = 0,
				deviceId = 0,
				
				udid = _deviceInfo.DeviceUniqueIdentifier,
				user_sn_id = _gameSession.LoginMode == LoginMode.Standalone
					? _gameSession.Session.UserId
					: _gameSession.Session.UserSnId,
			};

			return await this.MakeRequestSafe<GameOfferResponse>( HandleTriggeredEventRpc, dtoProducer, canBeLate: true ).ConfigureAwait(false);
		}

		private async Task<UniformResponse<PurchaseOfferResponse>> PurchaseOffer( long offerId, string mobileProductName ) {
			var dto = new PurchaseOfferRequest();

			// Identification is filled once, before the producer exists; each run of the producer
			// then overwrites the remaining fields on this same instance and returns it.
			await _idService.FillIdentificationAsync(dto);

			Func<object> dtoProducer = () => {
				dto.user_id = _gameSession.Session.UserId;
				dto.session_id = _gameSession.Session.SessionId;
				dto.purchase_type = PurchaseType.UseIOS;
				// The token is the chosen id, an underscore and a 13-digit local timestamp ending
				// in tenths of a second, taken when the producer runs rather than when
				// PurchaseOffer is called.
				dto.transaction_token = string.Format("{0}_{1}",
					_gameSession.LoginMode == LoginMode.Standalone
						? _gameSession.Session.UserId
						: _gameSession.Session.UserSnId, DateTime.Now.ToString("yyMMddHHmmssf"));

				// The receipt is sent empty; only the product name and offer id identify what is
				// bought.
				dto.receipt_data = null;

				dto.product_id = mobileProductName;
				dto.transaction_source_type_id = TransactionSourceType.PersonalizedOffer;
				dto.in_app_message_id = 0;

				dto.platform_type_id = _deviceInfo.PoPlatformType;
				dto.udid = _deviceInfo.DeviceUniqueIdentifier;
				dto.offer_id = offerId;
				dto.device_id = 0;
				dto.tz = (int) _deviceInfo.TimeZoneOffset;

				dto.os = string.Format("{0} {1}", _deviceInfo.OsName, _deviceInfo.OsVersion);
				dto.device = _deviceInfo.DeviceName;
				dto.ver = _deviceInfo.ApplicationVersion;

				dto.client_type_id = _gameSession.Session.ClientType;

				dto.user_sn_id = _gameSession.LoginMode == LoginMode.Standalone
					? _gameSession.Session.UserId
					: _gameSession.Session.UserSnId;
				dto.guid = (string) _appSettings.Guid;

				return dto;
			};

			return await this.MakeRequestSafe<PurchaseOfferResponse>( PurchaseOfferRpc, dtoProducer,
				canBeLate: false ).ConfigureAwait(false);
		}

		public async Task<GetPiggyBankResponse> GetPurchase() {
			// Like the other piggy bank calls, the request carries only the user and session ids.
			Func<object> dataProducer = () => new PiggyBankQueryRequestBase() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId
			};

			var response = await MakeRequest<GetPiggyBankResponse>( GetPiggyBankRpc, dataProducer, canBeLate: true ).ConfigureAwait(false);
			return response;
		}

		public async Task<GetPiggyBankPaymentTokenResponse> GetPurchaseToken() {

			Func<object> dataProducer = () => new PiggyBankRequestBase() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId
			};

			// The token request passes canBeLate false, as PurchaseOffer does, while the piggy
			// bank reads pass true.
			var response = await MakeRequest<GetPiggyBankPaymentTokenResponse>(GetPiggyBankPaymentTokenRpc, dataProducer, canBeLate: false).ConfigureAwait(false);
			return response;
		}

		public async Task<MarkPiggyBankPopupShownResponse> SetPurchaseDialogSeen() {
			Func<object> dataProducer = () => new PiggyBankQueryRequestBase() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId
			};

			var response = await MakeRequest<MarkPiggyBankPopupShownResponse>( MarkPiggyBankPopupShownRpc, dataProducer, canBeLate: true ).ConfigureAwait(false);
			return response;
		}

		public async Task<IReadOnlyCollection<PromotionInfo>> GetPromotions() {
			Func<object> dataProducer = () => new PromotionsRequest() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				version = _deviceInfo.ApplicationVersion,
			};

			// The Promotions result is returned directly as the read-only collection that the
			// method's signature promises.
			var promotions = await MakeRequest<Promotions>(PromotionsRpc, dataProducer, canBeLate: true ).ConfigureAwait(false);
			return promotions;

		}

		public async Task UpdateAdxInfo(string creativeString) {
			Func<object> dataProducer = () => new UpdateAdxInfoRequest() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				creative_string = creativeString
			};
			// The response is awaited but discarded, so callers only learn whether the call
			// completed or threw.
			await MakeRequest<object>(CommonRpc, dataProducer, canBeLate: true).ConfigureAwait(false);
		}
		
		/// <summary>
		/// Feature values are sent as their integers, so features with values 1 and 4 become "1,4";
		/// this is the one request here that passes no canBeLate argument.
		/// </summary>
		private async Task<FeatureDto[]> LoadFeatures( IEnumerable<GameFeature> features ) {
			Func<object> dtoProducer = () => new GetFeaturesRequest() {
				user_id = _gameSession.Session.UserId,
				session_id = _gameSession.Session.SessionId,
				user_sn_id = _gameSession.Session.UserSnId,
				
				version = _deviceInfo.ApplicationVersion,
				client_version = _deviceInfo.ApplicationVersion,
				client_type_id = (int) _gameSession.Session.ClientType,
				wanted_features = string.Join( ",", features.Cast<int>() ),
			};
			
			return await this.MakeRequest<FeatureDto[]>( GetFeaturesRpc, dtoProducer ).ConfigureAwait(false);
		}
	}
}
