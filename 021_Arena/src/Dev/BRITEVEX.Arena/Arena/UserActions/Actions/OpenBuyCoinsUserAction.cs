/*
 * Opens the payment page on the coins tab for a BuyCoins message. It passes the calling
 * controller, a transaction source from GetTransactionSourceType given SlotBundle and
 * MessageCenter, and the message id as a string.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.AutofacExtensions.Factories;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.Payments.API.Contracts.Command;
	using BRITEVEX.Payments.API.Model;
	using BRITEVEX.Shared.UserMessages;
	using Payments = global::BRITEVEX.Payments;

	#endregion

	public class OpenBuyCoinsUserAction : UserActionBase
	{
		#region Fields

		private readonly CommandFactory _commandFactory;

		#endregion

		#region Constructors

		public OpenBuyCoinsUserAction(CommandFactory commandFactory)
		{
			this._commandFactory = commandFactory;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.BuyCoins == message.Data.Action;
		}

		public override async Task<ActionResult> Execute(
			IControllerBase controller,
			UserMessageModel message,
			ActionSource source)
		{
			// A controller that is already stopped skips opening the page; the default result is
			// returned in both cases, so the caller cannot tell whether the page was shown.
			if (!controller.StopToken.IsCancellationRequested)
			{
				await this._commandFactory.Get<IOpenPaymentPageCommand>().Execute(
					controller,
					GetTransactionSourceType(source, TransactionSourceType.SlotBundle, TransactionSourceType.MessageCenter),
					Payments.API.Model.PaymentPageTabs.CoinsTab,
					message.Id.ToString());
			}

			return ActionResult.Default;
		}

		#endregion
	}
}
