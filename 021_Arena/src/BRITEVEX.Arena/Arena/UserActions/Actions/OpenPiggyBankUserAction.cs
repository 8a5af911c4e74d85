/*
 * Handles OpenPiggyBank messages by running the buy/break piggy bank command, but only when the
 * settings report the piggy bank as unlocked. When it is locked, nothing happens and the default
 * result is returned. The transaction source comes from the base class helper, given the action
 * source and PiggyBankInApp.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.PiggyBank.API.Service;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenPiggyBankUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;
        private readonly IPiggyBankSettings _piggyBankSetting;

        public OpenPiggyBankUserAction(CommandFactory commandFactory, IPiggyBankSettings piggyBankSettings)
        {
            _commandFactory = commandFactory;
            _piggyBankSetting = piggyBankSettings;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenPiggyBank == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // This is checked in Execute, not in CanExecute, so a locked piggy bank still claims
            // the message but does nothing with it.
            if (_piggyBankSetting.IsPiggyUnlocked)
            {
                // The command is fetched from the factory on each call and awaited, so this action
                // finishes only after the command's task does.
                await _commandFactory.Get<IBuyBreakPiggyBankCommand>().Execute(controller, transactionSourceType: GetTransactionSourceType(source, BRITEVEX.Payments.API.Model.TransactionSourceType.PiggyBankInApp));
            }
            return ActionResult.Default;
        }
    }
}
