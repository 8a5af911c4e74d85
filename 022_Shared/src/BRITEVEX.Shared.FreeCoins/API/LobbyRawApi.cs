/*
 * Defines the server addresses the lobby client calls and sends the user-info request. Each static
 * RpcAddress pairs a server communicator (Main, Infrastructure or Coupon) with a command name or a
 * ".do" path, and says whether the request data goes in the body or the query string. GetUserInfo
 * takes a ServerSession and the injected IDeviceInfo, builds a GetUserInfoRequest from them, and
 * passes it to ApiBase.MakeRequest with CommonRpc.
 */
namespace BRITEVEX.Shared.API
{
    using System;
    using System.Threading.Tasks;

    using Core.Http;

    using BRITEVEX.Shared.API.Contests;
    using BRITEVEX.Shared.API.Infra;
    using BRITEVEX.Shared.API.Model;
    using BRITEVEX.Shared.API.Model.Lobby;
    using BRITEVEX.Shared.API.Model.User;
    using BRITEVEX.Shared.API.Model.UserSegmentation;
    using BRITEVEX.Shared.Common;
    using BRITEVEX.Shared.Server.Model;

    public partial class LobbyRawApi : ApiBase
    {
        /// <summary>
        /// Set once in the constructor and read each time a request is built, so the app version
        /// sent is whatever the device info reports at that moment.
        /// </summary>
        protected readonly IDeviceInfo _deviceInfo;

        /// <summary>
        /// Main-server command whose data goes in the body; GetUserInfo sends through it.
        /// </summary>
        protected static readonly RpcAddress CommonRpc = new RpcAddress(Communicators.ServerCommunicator.Main, "Common", RequestPlacement.Body);

        protected static readonly RpcAddress PaymentRpc = new RpcAddress(Communicators.ServerCommunicator.Main, "Payment", RequestPlacement.Body);

        /// <summary>
        /// Infrastructure endpoints take a path, not a command; the contest calls put their data in
        /// the query string, while the loyalty and user-segmentation calls below use the body.
        /// </summary>
        protected static readonly RpcAddress GetContestListDtoRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "contests/get_contests_list.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetContestInfoDtoRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "contests/get_contest_info.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetWinningsHistoryRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "contests/get_winnings_history.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetWinningsHistorySinceRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "contests/get_winnings_history_light.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetContestSettingsRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "contests/get_contests_settings.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetUserTierInfoRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "public/loyaltyclub/user_tier_info.do", RequestPlacement.Body);

        protected static readonly RpcAddress GetTiersInfoRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "public/loyaltyclub/tiers_info.do", RequestPlacement.Body);

        protected static readonly RpcAddress GetFeaturesRpc = new RpcAddress(Communicators.ServerCommunicator.Infrastructure, "usersegm/get_available_features.do", RequestPlacement.Body);

        /// <summary>
        /// All Coupon-server endpoints put their parameters in the query string.
        /// </summary>
        protected static readonly RpcAddress GetTodayReceiversRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/getTodayRecievers.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress GetGiftsRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/getValidateUserCoupons.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress SendGiftRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/createAndSendCoupon.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress CollectGiftRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/collectCoupon.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress CollectAllGiftsRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/collectAllCoupons.do", RequestPlacement.QueryString);

        protected static readonly RpcAddress CreateGiftRpc = new RpcAddress(Communicators.ServerCommunicator.Coupon, "web/createCoupon.do", RequestPlacement.QueryString);

        /// <summary>
        /// Main-server command with body placement, sent to the same communicator as CommonRpc and
        /// PaymentRpc.
        /// </summary>
        protected static readonly RpcAddress VsServerGiftRpc = new RpcAddress(Communicators.ServerCommunicator.Main, "Gift2", RequestPlacement.Body);

        protected static readonly RpcAddress NotifyClientRpc = new RpcAddress(Communicators.ServerCommunicator.Main, "common/notifyClientEvent.do", RequestPlacement.Body);

        /// <summary>
        /// The request manager goes to ApiBase; the device info is kept for building requests.
        /// </summary>
        public LobbyRawApi(ApiRequestManager apiRequestManager, IDeviceInfo deviceInfo) : base(apiRequestManager)
        {
            this._deviceInfo = deviceInfo;
        }

        /// <summary>
        /// Resumes without the caller's synchronization context because of ConfigureAwait(false),
        /// so code after the await may run on another thread.
        /// </summary>
        public async Task<GetUserInfoResponse> GetUserInfo(ServerSession serverSession)
        {
            // The request is built inside a lambda, so the session ids and app version are read
            // when MakeRequest invokes it, not when GetUserInfo is entered.
            return
                await this.MakeRequest<GetUserInfoResponse>(
                        CommonRpc,
                        () => new GetUserInfoRequest
                              {
                                  user_id = serverSession.UserId,
                                  session_id = serverSession.SessionId,
                                  app_version = this._deviceInfo.ApplicationVersion
                              },
                        true).ConfigureAwait(false);
        }
    }
}
