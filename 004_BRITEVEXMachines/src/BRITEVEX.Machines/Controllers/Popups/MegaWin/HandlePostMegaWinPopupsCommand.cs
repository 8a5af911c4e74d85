/*
 * After a mega win, runs the rate-us check and, only if it returns false, the gifts trigger for a
 * collected spin.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.RateUs;
using BRITEVEX.Gifts.API.Contracts.Command;
using BRITEVEX.Gifts.API.Model;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
	public class HandlePostMegaWinPopupsCommand : IHandlePostMegaWinPopupsCommand
	{
		private readonly ICommandFactory _commandFactory;

		public HandlePostMegaWinPopupsCommand(ICommandFactory commandFactory)
		{
			_commandFactory = commandFactory;
		}

		public async Task Execute(UIControllerWithResultBase controller, int gameId)
		{
			// A true result ends the command here, so the gifts trigger never follows a rate-us
			// popup in the same call.
			if (await _commandFactory.Get<IRateUsCheckCommand>().Execute(controller))
			{
				return;
			}
			// Cancellation is checked after the awaited check, so a stop requested meanwhile skips
			// the gifts trigger.
			if (controller.StopToken.IsCancellationRequested)
			{
				return;
			}
			await _commandFactory.Get<ISendGiftsTriggerCommand>().Execute(controller, SendGiftsTrigger.CollectSpin);
		}
	}
}
