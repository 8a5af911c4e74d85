/*
 * Runs the deeplinking controller as a child and returns its result. An OpenGifts result is
 * handled here by opening the gift page: it becomes CollectFreeSpins with the spin count when the
 * gifts granted free spins, and Default otherwise. Every other result type passes through
 * unchanged, and an operation that did not complete yields Default.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Arena
{
	public class ProcessDeeplinksCommand : CommandBase
	{
		private static readonly XLog.Logger Log = LogManager.Default.GetLogger("ProcessDeeplinksCommand");

		public ProcessDeeplinksCommand(ControllerFactory controllerFactory, IOverlayFactory overlayFactory, CommandFactory commandFactory)
		{
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_commandFactory = commandFactory;
		}

		public async Task<DeeplinkResult> Execute(ControllerBase controller)
		{
			Log.Info(LogCategory.Feature, "Executing command...");
			OperationResult<DeeplinkResult> operationResult = await controller.CreateAndAddController<DeeplinkingController, DeeplinkResult>(_controllerFactory, _overlayFactory);
			if (!operationResult.IsCompleted)
				return DeeplinkResult.Default;
			DeeplinkResult result = operationResult.Result;
			if (result.Type == DeeplinkResultType.OpenGifts)
			{
				Log.Info(LogCategory.Feature, "Open gifts");
				// This uses the default None tab.
				OpenGiftPageCommand.OpenGiftPageResult openGiftPageResult = await _commandFactory.Get<OpenGiftPageCommand>().Execute(controller);
				if (openGiftPageResult.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
				{
					result = new DeeplinkResult { Type = DeeplinkResultType.CollectFreeSpins, FreeSpinsAmount = openGiftPageResult.FreeSpinsAmount };
				}
				else
				{
					// Gifts collected without free spins, and a closed page, both collapse to
					// Default, so callers never see OpenGifts.
					result = DeeplinkResult.Default;
				}
			}
			return result;
		}

		
		private readonly ControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly CommandFactory _commandFactory;
	}
}
