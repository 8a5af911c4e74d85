/*
 * Turns the current game session into typed requests for the lobby server's personal offer, piggy
 * bank, promotion, gift, tier and contest endpoints. Each method pairs a static RpcAddress with a
 * lambda that builds the request body, and passes both to a base-class helper. MakeRequestSafe
 * returns a UniformResponse wrapper, while MakeRequest returns the response type itself. User and
 * session ids are read from _gameSession inside the lambda, so they are read when the base invokes
 * the factory, not when the method is called. A maintenance flag is kept separately and reported
 * to subscribers on the game thread.
 */
using System;
using System.Threading.Tasks;
using Core.Platform;
using Evtero;
using SYDENOR.Common.Log;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.XLog;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.API.Model.Payment;
using BRITEVEX.Shared.Common.Contracts;
using BRITEVEX.Shared.Common.Model;
#region PO
using PersonalOffersApiModel = BRITEVEX.Shared.API.Model.PersonalOffers;
#endregion
#region Piggy
using PiggyBankModel = BRITEVEX.Shared.API.Model.PiggyBank;
#endregion
using PromotionConstants = BRITEVEX.Shared.API.Model.Lobby.Promotions.PromotionConstants;
using PromotionsModel = BRITEVEX.Shared.API.Model.Lobby.Promotions;
using GameInfo = BRITEVEX.Shared.Payment.Promotions.Model.GameInfo;
using GetGamesInfoRequest = BRITEVEX.Shared.API.Model.Lobby.GetGamesInfoRequest;
using GetUserTierInfoRequest = BRITEVEX.Shared.API.Model.Lobby.GetUserTierInfoRequest;
using GetTiersInfoRequest = BRITEVEX.Shared.API.Model.Lobby.GetTiersInfoRequest;
using CollectAdditionalGiftRequest = BRITEVEX.Shared.API.Model.Gifts.CollectAdditionalGiftRequest;
using RewardTierInfo = BRITEVEX.Shared.Contest.Model.RewardTierInfo;
using System.Collections.Generic;
using CloseOfferRequest = BRITEVEX.Shared.API.Model.PersonalOffers.CloseOfferRequest;
using ExitGameOfferType = BRITEVEX.Shared.API.Model.PersonalOffers.ExitGameOfferType;
using HandleTriggeredEventRequest = BRITEVEX.Shared.API.Model.PersonalOffers.HandleTriggeredEventRequest;
using Evtero.Ext.Tasks.ForwardDeclarations;
using PiggyBankRequest = BRITEVEX.Shared.API.Model.PiggyBank.PiggyBankRequest;
using PurchaseOfferRequest = BRITEVEX.Shared.API.Model.PersonalOffers.PurchaseOfferRequest;
using PurchaseOfferResponse = BRITEVEX.Shared.API.Model.PersonalOffers.PurchaseOfferResponse;
using System.Linq;
using Autofac;
using Core;
using Core.Common.ThreadInvoker.Impl;
using Core.Http;
using Evtero.Ext;
using Nito.AsyncEx;
using SYDENOR.Common.DynamicConfig;
using SF.Client.EventStreaming.External.Services;
using BRITEVEX.Shared.API.Infra.BusinessErrors.Transport;
using BRITEVEX.Shared.API.Infra.Communicators.ClientCommunicatorManager.BusinessErrors;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.GameVM.Services.Impl;
using BRITEVEX.Shared.Payment.Promotions.Model;
using ExitGameOfferPlace = BRITEVEX.Shared.API.Model.PersonalOffers.ExitGameOfferPlace;
using PaymentDataException = BRITEVEX.Shared.API.Model.Payment.PaymentDataException;
using PaymentServiceException = BRITEVEX.Shared.API.Model.Payment.PaymentServiceException;
using PiggyContainState = BRITEVEX.Shared.API.Model.PiggyBank.PiggyContainState;
using PiggyState = BRITEVEX.Shared.API.Model.PiggyBank.PiggyState;
using PiggyStateResponse = BRITEVEX.Shared.API.Model.PiggyBank.PiggyStateResponse;
using TimerType = BRITEVEX.Shared.Storage.Simple.SingleValueTimeTicker.TimerType;
using TransactionStatus = BRITEVEX.Shared.API.Model.Payment.TransactionStatus;
using Evtero.Ext.Contracts;
using GainGiftRequest = BRITEVEX.Shared.API.Model.Gifts.GainGiftRequest;
using X360CommandTypes = BRITEVEX.Shared.API.Model.PersonalOffers.X360CommandTypes;
using GlassEggCloseRequest = BRITEVEX.Shared.API.Model.Gifts.GlassEggCloseRequest;
using GlassEggCloseResponse = BRITEVEX.Shared.API.Model.Gifts.GlassEggCloseResponse;
using InAppPurchases.Contracts.Dtos;
using Contest = BRITEVEX.Tournamania.API.Contest.Dto;
using GlassEggDataManager = BRITEVEX.Shared.API.Model.Gifts.GlassEggDataManager;
using GlassEggDataRequest = BRITEVEX.Shared.API.Model.Gifts.GlassEggDataRequest;
using GlassEggDataResponse = BRITEVEX.Shared.API.Model.Gifts.GlassEggDataResponse;
using GlassEggLaneRequest = BRITEVEX.Shared.API.Model.Gifts.GlassEggLaneRequest;
using GlassEggLaneResponse = BRITEVEX.Shared.API.Model.Gifts.GlassEggLaneResponse;
using CouponType = BRITEVEX.Shared.API.Model.Gifts.CouponType;
using Gifts_GetAllGiftsRequest = BRITEVEX.Shared.API.Model.Gifts.GetAllGiftsRequest;
using Promotions = BRITEVEX.Shared.API.Model.Lobby.Promotions;
using RpcAddress = BRITEVEX.Shared.API.Infra.RpcAddress;
namespace BRITEVEX.Shared.API
{
    /// <summary>
    ///     API of lobby server - whole business logic methods
    /// </summary>
    public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi, IPaymentServiceApi, IGiftApi, IContestApi
    {
        #region Infrastructure
        /// <summary>
        /// The new modifier hides a base-class member of the same name, so the methods in this
        /// class use these addresses rather than the inherited ones. All three piggy bank endpoints
        /// go to the Main communicator.
        /// </summary>
        private new static readonly RpcAddress GetPiggyBankRpc
            = new RpcAddress(ServerCommunicator.Main, "piggybank/getPiggyBank.do");

        private new static readonly RpcAddress GetPiggyBankPaymentTokenRpc
            = new RpcAddress(ServerCommunicator.Main, "piggybank/getPiggyBankPaymentToken.do");

        private new static readonly RpcAddress MarkPiggyBankPopupShownRpc
            = new RpcAddress(ServerCommunicator.Main, "piggybank/markPiggyBankPopupShown.do");
        /// <summary>
        /// Sent as an HTTP GET with the request placed plainly in the URL, so the session_id and
        /// user_id from GetActivePromotions travel as URL data rather than in a body.
        /// </summary>
        protected new static readonly RpcAddress PromotionsRpc
            = new RpcAddress(ServerCommunicator.Main,
            "api/promotions",
            requestPlacement: RequestPlacement.PlainInUrl,
            httpMethod: Core.Http.HttpMethod.Get);

        /// <summary>
        /// The personal offer endpoints below use the Infrastructure communicator rather than Main,
        /// and all sit under the public/personaloffer path.
        /// </summary>
        protected new static readonly RpcAddress GetPersonalOffersInitialDataRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/personaloffer/get_po_initial_data.do");
        protected new static readonly RpcAddress CheckActiveOfferRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/personaloffer/check_active_offer.do");
        protected new static readonly RpcAddress HandleTriggeredEventRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/personaloffer/handle_triggered_event.do");
        protected new static readonly RpcAddress PurchaseOfferRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/personaloffer/purchase_offer.do");
        protected new static readonly RpcAddress CloseOfferRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/personaloffer/close_offer.do");

        /// <summary>
        /// Payment service endpoints, also on the Infrastructure communicator and grouped under
        /// public/paymentservice.
        /// </summary>
        protected new static readonly RpcAddress GetPaymentPageRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/paymentservice/page/getPaymentPage.do");
        protected new static readonly RpcAddress CreateTransactionRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/paymentservice/transaction/createTransaction.do");
        protected new static readonly RpcAddress GetTransactionStatusRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/paymentservice/transaction/getTransactionStatus.do");
        protected new static readonly RpcAddress UpdateTransactionRpc
            = new RpcAddress(ServerCommunicator.Infrastructure, "public/paymentservice/transaction/updateTransaction.do");

        #endregion
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("LobbyApi");
        /// <summary>
        /// Raised with the new maintenance value, only when the value actually changes, and always
        /// from the game thread because SwitchMaintenance marshals there before raising it.
        /// </summary>
        public event Action<bool> ServerMaintenanceChanged;

        /// <summary>
        /// Reads the cached flag without marshalling, so a caller on another thread may briefly see
        /// the old value while a switch is still queued.
        /// </summary>
        public bool IsMaintenance
        {
            get { return _isMaintenance; }
        }
        /// <summary>
        /// Uses a double check. The outer test skips marshalling when nothing would change. The
        /// inner test runs on the game thread and repeats the comparison, because the flag may have
        /// changed between queueing and running. For example, if two calls with true are queued
        /// while the flag is false, both pass the outer test. The first to run sets true and
        /// notifies subscribers, and the second sees no difference and does nothing.
        /// </summary>
        private void SwitchMaintenance(bool flag)
        {
            if (_isMaintenance != flag)
            {
                _gameThreadEnvironment.MarshalAsync(() =>
                {
                    if(_isMaintenance != flag)
                    {
                        _isMaintenance = flag;
                        // Copying the delegate to a local keeps the null check and the invocation
                        // on the same snapshot, so an unsubscription between them cannot cause a
                        // null call.
                        var handler = ServerMaintenanceChanged;
                        if (handler != null)
                        {
                            handler(_isMaintenance);
                        }
                    }
                });
            }
        }

        #region Personal offers        
        /// <summary>
        /// Sends platform_type_id and device_id as the constant 0 and identifies the client by
        /// ClientType. The result comes back wrapped in a UniformResponse.
        /// </summary>
        public new Task<UniformResponse<PersonalOffersApiModel.GetInitialDataResponse>> GetPersonalOffersInitialData()
        {
            return MakeRequestSafe<PersonalOffersApiModel.GetInitialDataResponse>(
                GetPersonalOffersInitialDataRpc,
                () =>
                new PersonalOffersApiModel.GetInitialDataRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId,
                    platform_type_id = 0,
                    device_id = 0,
                    client_type_id = _gameSession.Session.ClientType
                });
        }

        /// <summary>
        /// Builds a fuller request than the initial-data call: it adds the device's unique
        /// identifier and a social-network user id. In standalone login mode the plain UserId is
        /// sent as user_sn_id instead of UserSnId.
        /// </summary>
        public new Task<UniformResponse<PersonalOffersApiModel.GameOfferResponse>> CheckActiveOffer()
        {
            return MakeRequestSafe<PersonalOffersApiModel.GameOfferResponse>(
                CheckActiveOfferRpc,
                () =>
                new PersonalOffersApiModel.CheckActiveOfferRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId,
                    client_type_id = _gameSession.Session.ClientType,
                    platform_type_id = 0,
                    device_id = 0,
                    udid = _deviceInfo.DeviceUniqueIdentifier,
                    user_sn_id = _gameSession.LoginMode == LoginMode.Standalone ? _gameSession.Session.UserId : _gameSession.Session.UserSnId
                });
        }
        #endregion

        #region Piggy bank
        /// <summary>
        /// All three piggy bank calls send the same two-field PiggyBankRequest. Only the endpoint
        /// and the response type differ.
        /// </summary>
        public new Task<UniformResponse<PiggyStateResponse>> GetPiggyBankData()
        {
            return MakeRequestSafe<PiggyStateResponse>(
                GetPiggyBankRpc,
                () =>
                new PiggyBankRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId
                });
        }

        /// <summary>
        /// Same request shape as GetPiggyBankData. The server's reply is deserialized as a
        /// PiggyBankTokenResponse.
        /// </summary>
        public new Task<UniformResponse<PiggyBankTokenResponse>> GetPiggyBankPaymentToken()
        {
            return MakeRequestSafe<PiggyBankTokenResponse>(
                GetPiggyBankPaymentTokenRpc,
                () =>
                new PiggyBankRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId
                });
        }

        /// <summary>
        /// Same request shape again. Only the endpoint chosen marks the popup as shown; the body
        /// carries no extra data.
        /// </summary>
        public new Task<UniformResponse<MarkPiggyBankPopupShownResponse>> MarkPiggyBankPopupShown()
        {
            return MakeRequestSafe<MarkPiggyBankPopupShownResponse>(
                MarkPiggyBankPopupShownRpc,
                () =>
                new PiggyBankRequest
                {
                    user_id = _gameSession.Session.UserId,
                    session_id = _gameSession.Session.SessionId
                });
        }

        #endregion

        #region Payment Service
        #endregion

        #region Promotions
        /// <summary>
        /// Uses the GET address declared above, so the two session fields built here end up in the
        /// request URL.
        /// </summary>
        public new Task<UniformResponse<Promotions.PromotionsData>> GetActivePromotions()
        {
            return MakeRequestSafe<Promotions.PromotionsData>(
                PromotionsRpc,
                () => new Promotions.PromotionsRequest
                {
                    session_id = _gameSession.Session.SessionId,
                    user_id = _gameSession.Session.UserId
                });
        }
        #endregion

        #region Gifts (Coupons)

        #endregion

        #region Messages
        #endregion

        #region Tiers
        #endregion
        #region Gifts (Coupons)
        /// <summary>
        /// Uses MakeRequest rather than MakeRequestSafe, so the caller gets a bare value instead of
        /// a UniformResponse. The method awaits the response and returns only its couponData part.
        /// The request carries just the coupon token, with no user or session ids.
        /// </summary>
        public async Task<CouponData<CouponLight>> CollectGift(string couponToken)
        {
            return (await MakeRequest<CollectGiftResponse>(CollectGiftRpc,
                () =>
                new CollectGiftRequest
                {
                    coupon_token = couponToken,
                })).couponData;
        }
        #endregion
        #region GlassEgg

        /// <summary>
        /// Sends each id twice, in camelCase and snake_case (userId and user_id, sessionId and
        /// session_id), along with userSnId. The coupon array from the reply is then repackaged
        /// with its tokens pulled out alongside.
        /// </summary>
        public async Task<CouponData<Coupon[]>> CollectAllGifts()
        {            
            var ggsi = await MakeRequest<CollectAllGiftsResponse>(
                CollectAllGiftsRpc,
                () => new CollectAllGiftsRequest
                {
                    userId = _gameSession.Session.UserId,
                    user_id = _gameSession.Session.UserId,
                    sessionId = _gameSession.Session.SessionId,
                    session_id = _gameSession.Session.SessionId,
					userSnId = _gameSession.Session.UserSnId,
                });

            // Tokens are taken from each coupon in order. For example, messages holding coupons
            // with tokens "a" and "b" give tokens ["a","b"]. When messages is null, tokens falls
            // back to emptyTokenArray, but coupons is still assigned the null messages value.
            return new CouponData<Coupon[]>
            {
                tokens = (ggsi.messages == null) ? emptyTokenArray : ggsi.messages.Select(c => c.coupon_token).ToArray(),
                coupons = ggsi.messages
            };
        }

        /// <summary>
        /// Sends coupon_type as the constant 0 and returns the server's response object directly,
        /// with no unwrapping.
        /// </summary>
        public Task<CollectAdditionalGiftResponse> CollectAdditionalCoupon()
        {
            return MakeRequest<CollectAdditionalGiftResponse>(CollectAdditionalGiftRpc, () => new CollectAdditionalGiftRequest()
            {
                coupon_type = 0,
                session_id = _gameSession.Session.SessionId,
                user_id = _gameSession.Session.UserId,
            });
        }
        #endregion

        #region Gifts Sending
        /// <summary>
        /// Awaits the GainGiftResponse and hands back only its inner response field. The request,
        /// like CollectGift's, carries only the coupon token.
        /// </summary>
        public async Task<GainResponse> GainGift(string couponToken)
        {
            var resp =
                await
                MakeRequest<GainGiftResponse>(GainGiftRpc,
                                              () =>
                                              new GainGiftRequest()
                                              {
                                                  coupon_token = couponToken
                                              });
            return resp.response;
        }

        /// <summary>
        /// Returns the response exactly as received from MakeRequest, with no unwrapping.
        /// </summary>
        public async Task<GainAllCoinsResponse> GainAllCoins()
        {
            return await MakeRequest<GainAllCoinsResponse>(GainAllCoinsRpc,
                                              () =>
                                              new GainAllCoinsRequest()
                                              {
                                                  user_id = _gameSession.Session.UserId,
                                                  session_id = _gameSession.Session.SessionId
                                              });
        }
        #endregion
        #region Daily Gifts
        #endregion

        #region Tiers

        /// <summary>
        /// Sends to the same endpoint and with the same request as GetUserTierInfo below. The two
        /// methods differ only in the type the reply is deserialized into.
        /// </summary>
        public new Task<UniformResponse<TierInfoResponse>> GetTierInfo()
        {
            return MakeRequestSafe<TierInfoResponse>(GetUserTierInfoRpc,
                                                     () =>
                                                        new GetUserTierInfoRequest
                                                        {
                                                            user_id = _gameSession.Session.UserId,
                                                            session_id = _gameSession.Session.SessionId,
                                                            user_sn_id = _gameSession.Session.UserSnId
                                                        });
        }

        /// <summary>
        /// Sends the same request and endpoint as GetTierInfo, but reads the reply as a
        /// GetUserTierInfoResponse.
        /// </summary>
        public new Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfo()
        {
            return MakeRequestSafe<GetUserTierInfoResponse>(GetUserTierInfoRpc,
                                                            () =>
                                                                new GetUserTierInfoRequest
                                                                {
                                                                    user_id = _gameSession.Session.UserId,
                                                                    session_id = _gameSession.Session.SessionId,
                                                                    user_sn_id = _gameSession.Session.UserSnId
                                                                });
        }

        /// <summary>
        /// Shares GetTiersInfoRpc and the request shape with GetAllTiersInfo. Only the response
        /// type differs.
        /// </summary>
        public new Task<UniformResponse<GetTiersInfoResponse>> GetTiersInfo()
        {
            return MakeRequestSafe<GetTiersInfoResponse>(GetTiersInfoRpc, () =>
                                                                   new GetTiersInfoRequest()
                                                                   {
                                                                       user_id
                                                                           =
                                                                           _gameSession.Session.UserId,
                                                                       session_id
                                                                           =
                                                                           _gameSession.Session.SessionId,
                                                                       user_sn_id
                                                                           =
                                                                           _gameSession.Session.UserSnId
                                                                   });
        }

        /// <summary>
        /// Same endpoint and request as GetTiersInfo, deserialized as a GetAllTiersInfoResponse.
        /// </summary>
        public new Task<UniformResponse<GetAllTiersInfoResponse>> GetAllTiersInfo()
        {
            return MakeRequestSafe<GetAllTiersInfoResponse>(GetTiersInfoRpc, () =>
                                                                  new GetTiersInfoRequest()
                                                                  {
                                                                      user_id
                                                                          =
                                                                          _gameSession.Session.UserId,
                                                                      session_id
                                                                          =
                                                                          _gameSession.Session.SessionId,
                                                                      user_sn_id
                                                                          =
                                                                          _gameSession.Session.UserSnId
                                                                  });
        }

        #endregion

        #region GMC messages and lobby messages scenarios
        #endregion

        #region PromotionsAndSales
        #endregion

        #region Contest
		/// <summary>
		/// Takes its address from PromotionConstants rather than from this class. It unwraps the
		/// reply to its promotions_games list, which is returned as-is.
		/// </summary>
		public async Task<List<GameInfo>> GetGamesInfo()
		{
			var response = await
				MakeRequest<GetGamesInfoResponse>(Promotions.PromotionConstants.GetGamesInfoRpc,
					() => new GetGamesInfoRequest()
					{
						user_id = _gameSession.Session.UserId,
						session_id = _gameSession.Session.SessionId
					});
			return response.promotions_games;
		}

        /// <summary>
        /// Asks only for open contests (includeClosed false), passes the player's level from
        /// UserInfo and sends gameTypeIds as 2. This is the only contest call that passes false for
        /// withSilentReconnect.
        /// </summary>
        public async Task<Tuple<Contest.ContestResult[], DateTime>> GetContestsList()
        {
            var contests = await MakeContestRequest<Contest.ContestResult[]>(Contest.ContestConstants.GetContestsListRpc,
                () =>
                    new Contest.GetContestsListRequest
                    {
                        user_id = _gameSession.Session.UserId,
                        userId = _gameSession.Session.UserId,
                        session_id = _gameSession.Session.SessionId,
                        userLevel = _gameSession.UserInfo.level,
                        includeClosed = false,
                        gameTypeIds = 2
                    },false);
            // The timestamp is taken on the client after the await finishes, so it records when
            // the list arrived, not when it was requested. Callers can use it to judge how old the
            // list is.
            return Tuple.Create(contests, DateTime.UtcNow);
        }


        [Obsolete("Using DynamicConfig")]
        public Task<Contest.GetTournamaniaSettingsResponse> GetTournamaniaSettings()
        {
            // Uses the default withSilentReconnect of true. The request carries the user id twice,
            // as user_id and userId, plus the session id.
            return MakeContestRequest<Contest.GetTournamaniaSettingsResponse>(
                Contest.ContestConstants.GetTournamaniaSettingsRpc,
                () =>
                    new Contest.GetTournamaniaSettingsRequest
                    {
                        user_id = _gameSession.Session.UserId,
                        userId = _gameSession.Session.UserId,
                        session_id = _gameSession.Session.SessionId
                    });
        }

        /// <summary>
        /// The request holds only the duplicated user id and the session id, and the reply is
        /// returned unwrapped as a ContestWinningsResponse.
        /// </summary>
        public Task<Contest.ContestWinningsResponse> GetWinningsHistory()
        {
            return MakeContestRequest<Contest.ContestWinningsResponse>(
                Contest.ContestConstants.GetWinningsHistoryRpc,
                () =>
                    new Contest.GetWinningsHistoryRequest
                    {
                        user_id = _gameSession.Session.UserId,
                        userId = _gameSession.Session.UserId,
                        session_id = _gameSession.Session.SessionId
                    });
        }

        /// <summary>
        /// Posts to the same address and with the same request body as GetWinningsHistory. The
        /// difference is that the reply is deserialized as a ContestWinningResponse.
        /// </summary>
        public Task<Contest.ContestWinningResponse> GetWinningsHistorySince(long time)
        {
            return MakeContestRequest<Contest.ContestWinningResponse>(Contest.ContestConstants.GetWinningsHistoryRpc,
                // Use the same request, not Since, because methods are the same and response contains the same info
                () =>
                    new Contest.GetWinningsHistoryRequest
                    {
                        user_id = _gameSession.Session.UserId,
                        userId = _gameSession.Session.UserId,
                        session_id = _gameSession.Session.SessionId
                    });
        }

        /// <summary>
        /// Forwards straight to base.MakeRequest, with silent reconnect on unless the caller turns
        /// it off. Calling base explicitly reaches the inherited implementation rather than any
        /// override declared in this class.
        /// </summary>
        protected async Task<T> MakeContestRequest<T>(RpcAddress rpcAddress,
            Func<object> requestFunc, bool withSilentReconnect = true) where T: class
        {
            return await base.MakeRequest<T>(rpcAddress, requestFunc, withSilentReconnect);
        }

        #endregion
    }
}
