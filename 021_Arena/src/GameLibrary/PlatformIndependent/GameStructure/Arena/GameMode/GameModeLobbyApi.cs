/*
 * Implements the lobby, payment, gift and promotions API interfaces in one class that answers
 * locally and never touches the network. Notification-style calls return already completed tasks.
 * Most list queries complete with empty arrays. A few queries return fixed models, such as a
 * single lobby machine, tier 1 user info and a fixed transaction ticket. No method reads or writes
 * instance state, so calls may come in any order and repeated calls give equal answers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;
using Core.Utils;
using BRITEVEX.Games.API.Model;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.Model.Dto;
using SM.Network;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using BRITEVEX.Promotions.Api;
using BRITEVEX.Promotions.Model;
using SM.SceneManagement;
using SM.Segmentation.API;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common.Model.Interfaces;
using BRITEVEX.Shared.EntryPoints;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Raiting;
using BRITEVEX.Trs.API;
using BRITEVEX.Trs.API.Model.Dto;
using SM.UnlockFeature.Model.Dto;
using SocialNetwork.Features;

namespace BRITEVEX.Arena.GameMode
{
    using InAppEventType = BRITEVEX.Shared.API.InAppEventType;
    using IPromotionsApi = BRITEVEX.Promotions.Api.IPromotionsApi;
    using UnlockFeatureDto = BRITEVEX.Shared.API.Model.FeatureDto;
    /// <summary>
    /// One object serves all four interfaces, and each caller sees only the members of the
    /// interface it holds. GetFeatures has two versions, and the explicit ILobbyApi one further
    /// down decides what ILobbyApi callers receive.
    /// </summary>
    public class GameModeLobbyApi : ILobbyApi, IPaymentServiceApi, IGiftApi, IPromotionsApi
    {
        /// <summary>
        /// Completes at once and records nothing, so the viewed id has no effect on later message
        /// queries.
        /// </summary>
        public Task UpdateViewedInApp(long inAppId)
        {
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Completes with Array&lt;UnlockFeatureDto&gt;.Empty rather than null, so callers can
        /// iterate the result directly; the requested features are ignored.
        /// </summary>
        public Task<UnlockFeatureDto[]> GetFeatures(IEnumerable<GameFeature> features)
        {
            return Task.FromResult(Array<UnlockFeatureDto>.Empty);
        }

        /// <summary>
        /// The RPC address is ignored, and a new zero-length array is returned on every call.
        /// </summary>
        public Task<MachineModel[]> GetMachines(RpcAddress rpcAddress)
        {
            MachineModel[] machines = new MachineModel[]
            {
            };

            return Task.FromResult(machines);
        }
        /// <summary>
        /// Completes with the one-element array built fresh by GetDefaultLobbyMachines, so a caller
        /// that edits the returned models does not change what the next call sees.
        /// </summary>
        public Task<MachineModel[]> GetLobbyMachines()
        {
            return Task.FromResult(GetDefaultLobbyMachines());
        }
        
        /// <summary>
        /// Describes the only lobby machine: id and resource id 3, unlocked by level with level
        /// type 1, app and resource versions 1.0.0, and its package file game3/game3.zip.
        /// </summary>
        private static MachineModel[] GetDefaultLobbyMachines()
        {
            var res = new[]
            {
                new MachineModel
                {
                    MachineId = 3,
                    ResourceId = 3,
                    MachineName = "Farm Fortune",
                    OpenByLevel = true,
                    LevelType = 1,
                    MinAppVersion = "1.0.0",
                    ResourceVersion = "1.0.0",
                    ResourceFile = "game3/game3.zip"
                }
            };

            return res;
        }
        
        /// <summary>
        /// The classic, adventure and club lists are all empty, so among the machine queries here
        /// only GetLobbyMachines returns an entry.
        /// </summary>
        public Task<MachineModel[]> GetClassicMachines()
        {
            return Task.FromResult(new MachineModel[0]);
        }
        
        public Task<MachineModel[]> GetAdventuresMachines()
        {
            return Task.FromResult(new MachineModel[0]);
        }
        
        public Task<MachineModel[]> GetSlotoClubMachines()
        {
            return Task.FromResult(new MachineModel[0]);
        }

        /// <summary>
        /// This overload, the filtered variant and the parameterless overload all ignore their
        /// input and yield no messages.
        /// </summary>
        public Task<UserMessageModel[]> GetUserMessages(InAppEventType inAppEventType, string eventValue)
        {
            return Task.FromResult(new UserMessageModel[0]);
        }

        public Task<UserMessageModel[]> GetFilteredUserMessages(string inAppsIds)
        {
            return Task.FromResult(new UserMessageModel[0]);
        }

        public Task<UserMessageModel[]> GetUserMessages()
        {
            return Task.FromResult(new UserMessageModel[0]);
        }

        /// <summary>
        /// Client events and auth codes are dropped; the completed task lets awaiting callers
        /// continue immediately.
        /// </summary>
        public Task NotifyServerAboutClientEvent(string eventType)
        {
            return TaskUtils.CompletedTask;
        }

        public Task SendGameAccountAuthCodeToServer(string code)
        {
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Reports the user at tier 1 with 0 loyalty points and tier 2 as next, wrapped in a
        /// UniformResponse like a normal server reply.
        /// </summary>
        public Task<UniformResponse<GetUserTierInfoResponse>> GetUserTierInfoSafe()
        {
            return Task.FromResult(new UniformResponse<GetUserTierInfoResponse>(new GetUserTierInfoResponse()
            {
                currentTierId = 1,
                loyaltyPoints = 0,
                nextTierId = 2
            }));
        }

        /// <summary>
        /// Lists only tier 1 (Bronze, with no benefits), so looking up tier 2, which
        /// GetUserTierInfoSafe names as next, finds no entry in this list.
        /// </summary>
        public Task<UniformResponse<List<TierInfo>>> GetTiersInfoSafe()
        {
            return Task.FromResult(new UniformResponse<List<TierInfo>>(new List<TierInfo>()
            {
                new TierInfo()
                {
                    tierId = 1,
                    tierName = "Bronze",
                    tierBenefits = new List<TierBenefit>()
                }
            }));
        }

        /// <summary>
        /// User actions on messages are discarded.
        /// </summary>
        public Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId)
        {
            return TaskUtils.CompletedTask;
        }

        public Task<IReadOnlyCollection<PromotionModel>> GetAllActivePromotions()
        {
            // The cast makes Task.FromResult produce Task<IReadOnlyCollection<PromotionModel>>,
            // the type the interface requires, instead of Task<PromotionModel[]>.
            return Task.FromResult((IReadOnlyCollection<PromotionModel>) new PromotionModel[0]);
        }
        
        /// <summary>
        /// Constant false: this class never reports maintenance.
        /// </summary>
        public bool IsMaintenance => false;

        public event Action<bool> ServerMaintenanceChanged;
        
        public Task<Tuple<ContestResult[], DateTime>> GetContestsList()
        {
            return null;
        }

        /// <summary>
        /// Completes with an empty contest array. The contest info, winnings and rewards queries
        /// below complete with a null result, so readers of those results need a null check.
        /// </summary>
        public Task<ContestResult[]> GetContestsListVs()
        {
            return Task.FromResult(new ContestResult[0]);
        }

        public Task<ContestInfoResponse> GetContestsInfo(long contestId, int gameSubTypeId, int nextUsersLimit, int highScoresLimit, bool withPrizes, bool withHighscores)
        {
            return Task.FromResult((ContestInfoResponse)null);
        }

        public Task<ContestInfoResponse> GetContestsInfoVs(long contestId)
        {
            return Task.FromResult((ContestInfoResponse)null);
        }

        public Task<ContestWinningsResponse> GetWinningsHistory()
        {
            return Task.FromResult((ContestWinningsResponse)null);
        }
        
        public Task<ContestWinningResponse> GetWinningsHistorySince(long time)
        {
            return Task.FromResult((ContestWinningResponse)null);
        }

        public Task<ContestRewardsBundlesDto> GetRewardsBundles(long[] instanceIds)
        {
            return Task.FromResult((ContestRewardsBundlesDto)null);
        }
        
        public Task<GetPaymentPageResponse<T>> GetPaymentPage<T>(PaymentPageType paymentPageType, ScreenResolutionType screenResolutionType,
            KeyValuePair<string, string>[] additionalParams, bool withSilentReconnect = true, bool withSessionCare = true)
        {
            return null;
        }

        public Task<GetPaymentPageResponseV3> GetPaymentPageV3(PaymentPageType paymentPageType, ScreenResolutionType screenResolutionType,
            KeyValuePair<string, string>[] additionalParams, bool withSilentReconnect = true, bool withSessionCare = true)
        {
            return null;
        }

        public Task<UniformResponse<CreateTransactionResponse>> CreateTransaction(int paymentPageId, int paymentOptionId, long pageAttributeId,
            TransactionSourceType transactionSourceType, KeyValuePair<string, string>[] additionalParams)
        {
            // Ignores every argument and gives the same transactionTicket on every call, so
            // separate transactions cannot be told apart by ticket.
            return Task.FromResult(new UniformResponse<CreateTransactionResponse>(
                new CreateTransactionResponse()
                {
                    transactionTicket = "123456789"
                }));
        }

        public Task<ApiResponse<ClientTokenResponse>> GetClientToken(string transactionId, PaymentMethod paymentMethod, TimeSpan timeout)
        {
            return null;
        }

        public Task<SessionTokenResponse> GetSessionToken()
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> GetTransactionStatus(string transactionId)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> GetTransactionStatusV3(string transactionId)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> UpdateTransaction(string transactionId, PaymentMethod paymentMethod,
            IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateTransactionV3(string transactionId,
            PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout,
            int paymentTypeId = 1)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> CancelTransaction(string transactionId)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDto>> CancelTransaction(string transactionId, PaymentMethod paymentMethod)
        {
            return null;
        }

        public Task<GetUserStatsResponse> GetTodayReceivers()
        {
            return null;
        }

        public Task<Coupon[]> GetGifts(bool useCache)
        {
            return null;
        }

        public Task<CouponLight> SendGift(int giftType, SocialNetworkUser userProfile, IEnumerable<string> recieversId)
        {
            return null;
        }

        public Task<CollectedCouponInfo> CollectGift(string token)
        {
            return null;

        }

        public Task<CollectAllGiftsResponse> CollectAllGifts()
        {
            return null;
        }

        public Task<CouponLight> CreateSharingCoupon(string evidenceToken, SocialNetworkUser userProfile)
        {
            return null;
        }

        public Task<GetCardOptionsResponse> GetCardOptions(GiftAfterPurchasePaymentId paymentId, long[] paymentOptionIds)
        {
            return null;
        }

        public Task<UserStatsSettings> SetSettingsValueByName(string settingsName, bool value)
        {
            return null;
        }

        public Task<CouponLight> CollectCouponPromoCode(string couponToken)
        {
            return null;
        }

        public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateInternalTransaction(string transactionId, TimeSpan timeout)
        {
            return null;
        }

        /// <summary>
        /// Explicit ILobbyApi member taking the Shared.API.Model.Lobby GameFeature type, reachable
        /// only through an ILobbyApi reference. It completes with a null array, whereas the public
        /// GetFeatures completes with an empty one.
        /// </summary>
        Task<UnlockFeatureDto[]> ILobbyApi.GetFeatures(IEnumerable<BRITEVEX.Shared.API.Model.Lobby.GameFeature> features)
        {
            return Task.FromResult<UnlockFeatureDto[]>(null);
        }

        public Task<LucyGiftCollectResponse> CollectLucyGift()
        {
            return Task.FromResult((LucyGiftCollectResponse)null);
        }

        public Task<GainResponse> GainGift(string couponToken)
        {
            return Task.FromResult((GainResponse)null);
        }

        /// <summary>
        /// Reports a collect-all with 0 rewards, 0 gifts and an empty coupon array, so callers get
        /// a complete response showing nothing gained.
        /// </summary>
        public Task<GainAllCoinsResponse> GainAllCoins()
        {
            return Task.FromResult(new GainAllCoinsResponse
            {
                total_collected_rewards = 0,
                collected_gifts_amount = 0,
                collected_coupons = Array<CollectedCoupon>.Empty
            });
        }

        public Task<CreateShareGiftResponse> CreateSharingVsGift(BRITEVEX.Shared.Gifts.Model.Sharings.SharingEvent sharingEvent)
        {
            return Task.FromResult((CreateShareGiftResponse)null);
        }

        public Task<CouponLight> CreateSharingCoupon(CouponType couponType, SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo userProfile)
        {
            return Task.FromResult((CouponLight)null);
        }
    }
}
