/*
 * Handles OpenRedeemPromoScreen messages by reading the action data as a numeric promo code id,
 * activating that code, and then following up according to its reward type. A product discount
 * opens the payment page, and a piggy bank reward runs the buy/break piggy bank command with the
 * RedeemPromoCode source. Each of these ends with the default result and no follow-up: a missing
 * or non-numeric id, activation returning the shared Empty model, a cancelled stop token, or any
 * other reward type.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Contracts.UserMessage;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.PromoCodes.API.Model;
using BRITEVEX.Shared.PromoCode;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using PromoCodeModel = BRITEVEX.Shared.PromoCode.PromoCodeModel;
using RewardType = BRITEVEX.Shared.PromoCode.RewardType;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class RedeemPromoCodeUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;

        public RedeemPromoCodeUserAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            var actionData = message.ActionData;
            // Example: "12345" parses to 12345 and is activated, while "", null or "abc" skip the
            // whole block. TryParse also rejects values outside the long range.
            if (!string.IsNullOrEmpty(actionData) && long.TryParse(actionData, out var promoCodeId))
            {
                var promoCode = await _commandFactory.Get<ActivatePromoCodeCommand>().Execute(controller, promoCodeId);
                // Empty is compared by reference, so only the shared Empty instance counts as a
                // failed activation. The stop token is checked after the await, so a controller
                // cancelled during activation gets no follow-up screen.
                if (!ReferenceEquals(promoCode, PromoCodeModel.Empty) && !controller.StopToken.IsCancellationRequested)
                {
                    // Reward types other than the two listed fall out of the switch with no
                    // follow-up.
                    switch (promoCode.RewardType)
                    {
                        case RewardType.ProductDiscount:
                            await _commandFactory
                                .Get<IOpenPaymentPageCommand>()
                                .Execute(controller, GetTransactionSourceType(source, TransactionSourceType.RedeemPromoCode, TransactionSourceType.RedeemPromoCode));
                            break;

                        case RewardType.PiggyBank:
                            await _commandFactory
                                .Get<IBuyBreakPiggyBankCommand>()
                                .Execute(controller, true, true, TransactionSourceType.RedeemPromoCode);
                            break;
                    }
                }
            }

            return ActionResult.Default;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenRedeemPromoScreen == message.Data.Action;
        }
    }
}
