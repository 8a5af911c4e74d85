/*
 * Handles StoreBonusOpenBuyCoins messages by opening the payment page through
 * IOpenPaymentPageCommand with StoreBonus as the transaction source. Unlike the promo-code action,
 * it ignores the action source, so every matching message reports StoreBonus. The command is
 * awaited before the default result is returned.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class StoreBonusOpenBuyCoinsUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;
        
        public StoreBonusOpenBuyCoinsUserAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.StoreBonusOpenBuyCoins == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // The named argument sets only the source, and any other parameters keep their
            // defaults.
            await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(controller, source: TransactionSourceType.StoreBonus);
            
            return ActionResult.Default;
        }
    }
}
