/*
 * Runs the after-big-win rate-us controller as a child of the given controller and reports whether
 * it finished with a true result.
 */
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.RateUs;
using BRITEVEX.Shared.RateUs.RateUsAfterBigWin;

namespace BRITEVEX.Shared.RateUs
{
	public class RateUsCheckCommand : IRateUsCheckCommand
	{
		private readonly IOverlayFactory _overlayFactory;
		private readonly ControllerFactory _controllerFactory;

		public RateUsCheckCommand(IOverlayFactory overlayFactory, ControllerFactory controllerFactory)
		{
			_overlayFactory = overlayFactory;
			_controllerFactory = controllerFactory;
		}

		public async Task<bool> Execute(ControllerBase controller)
		{
			var result = await controller.CreateAndAddController<RateUsAfterBigWinController, bool>(_controllerFactory,
				_overlayFactory, null);

			// A controller that did not complete yields false, as does a completed one whose
			// result is false.
			return result.IsCompleted && result.Result;
		}
	}
}
