/*
 * Handles an "update balance" request from the event bus and sets the command Result to the user's
 * coin balance. ProcessCommand starts from the real balance held locally, then asks
 * UserInfoService for the balance from the server. That call returns the shared Empty instance
 * instead of throwing on a recoverable failure. A server value replaces the local one. On Empty, a
 * warning is logged and the local value is kept.
 */
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.API.UserInfo.UserScore;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Contracts.Balance;
using System;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Shared.API.UserInfo.Commands
{
    public class UpdateBalanceCommand : EventBusCommand<object>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("JackpotMinigameController", null);

        private readonly UserInfoService _userInfoService;
        private readonly IBalanceProvider _balanceProvider;
        
        
        public UpdateBalanceCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            UserInfoService userInfoService,
            IBalanceProvider balanceProvider) : base(responseWithTopic, busService)
        {
            _userInfoService = userInfoService;
            _balanceProvider = balanceProvider;
        }

        protected override async Task ProcessCommand(object param)
        {
           var balance = _balanceProvider.Balance.RealBalance;

            UserBalanceInfoDto userBalanceInfo = await _userInfoService.GetUserBalanceWithPossibleEmptyData();
            // This compares by reference against the Empty singleton, so only the fallback object
            // counts as a failure. A real reply of 0 coins still replaces the local balance.
            if (userBalanceInfo != UserBalanceInfoDto.Empty) 
            {
                balance = userBalanceInfo.coins;
            }
            else
            {
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Couldn't update user balance. Continue without updating balance");
            }

            Result = balance;
        }
    }
}
