/*
 * Decides what to do with the coupon token held by CouponService. With no token it calls
 * ProhibitCouponTrigger and reports false. Without a social login it hands off to the connect
 * command and returns that command's result, leaving the token and trigger untouched. Otherwise it
 * runs the collect flow for the token, then calls ProhibitCouponTrigger and reports true.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.CouponService;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Arena
{
    public class ProcessFirstCouponCommand : CommandBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ProcessFirstCouponCommand));

        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly CouponService _couponService;

        public ProcessFirstCouponCommand(CommandFactory commandFactory, GameSession gameSession, CouponService couponService) {
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _couponService = couponService;
        }

        public async Task<bool> Execute(ControllerBase controller) {

            Log.Trace(LogCategory.Feature, "Executing command...");

            var firstCoupon = _couponService.CouponToken;
            if (firstCoupon == null) {
                _couponService.ProhibitCouponTrigger();
                return false;
            }

            if (_gameSession.LoginMode != LoginMode.Social) {
                // Returns before ProhibitCouponTrigger, so a later Execute still finds the token
                // unless something else clears it.
                return await _commandFactory.Get<ConnectToFacebookCommand>().Execute(controller, true);
            }

            await _commandFactory.Get<CollectCouponFlowCommand>().Execute(controller, firstCoupon);
            _couponService.ProhibitCouponTrigger();

            return true;
        }
    }
}
