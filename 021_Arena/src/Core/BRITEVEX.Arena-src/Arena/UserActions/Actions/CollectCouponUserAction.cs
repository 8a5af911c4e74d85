/*
 * Handles user messages whose action is CollectCoupon. It runs the collect-coupon command with the
 * message's action data and maps the command's result to an action result. Free-spin and coin
 * coupons return typed results carrying their amounts. Challenge coupons instead trigger a
 * send-gifts command, unless the controller is stopping. Every other case, including empty or null
 * action data, returns the default result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Gifts.API.Contracts.Command;
using BRITEVEX.Gifts.API.Model;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class CollectCouponUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;

        public CollectCouponUserAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.CollectCoupon == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller,
            UserMessageModel message, ActionSource source)
        {
            // Without action data no command runs and the default result is returned.
            if (!string.IsNullOrEmpty(message.ActionData))
            {
                var result = await _commandFactory.Get<CollectCouponCommand>()
                    .Execute(controller, message.ActionData);
                switch (result.Result)
                {
                    case CollectCouponCommand.Result.CouponForFreeSpins:
                        return new ActionResult
                        {
                            Type = ActionResultType.Coupon,
                            FreeSpinsAmount = result.FreeSpinsAmount
                        };
                    case CollectCouponCommand.Result.CouponForCoins:
                        return new ActionResult
                        {
                            Type = ActionResultType.MoneyCoupon,
                            SecondCurrencyAmount = result.SecondCurrencyAmount
                        };
                    case CollectCouponCommand.Result.CouponForChallenges:
                        // Checked after the awaited collect, since the controller may have stopped
                        // meanwhile; if it has, no gift trigger is sent but the coupon is already
                        // collected.
                        if (!controller.StopToken.IsCancellationRequested)
                        {
                            await _commandFactory.Get<ISendGiftsTriggerCommand>()
                                .Execute(controller, SendGiftsTrigger.Coupon);
                        }
                        // Challenge coupons, and any result value without a case, end with
                        // ActionResult.Default.
                        break;
                }
            }

            return ActionResult.Default;
        }
    }
}
