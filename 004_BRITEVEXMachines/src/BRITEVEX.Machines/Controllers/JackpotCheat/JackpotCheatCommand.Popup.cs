/*
 * Opens the jackpot cheat popup. The controller creates and shows a popup that the UI factory
 * builds, and the method returns the popup's operation result as a task.
 */
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	public partial class JackpotCheatCommand
	{
		private Task<OperationResult<JackpotCheatPopupResult>> CreateAndShowPopup(UIControllerBase controller)
		{
			return controller.CreateAndShowPopup<JackpotCheatPopupResult, UIControllerBase, AbstractNode>(
				() => _uiFactory.Create<JackpotCheatPopup>(true));
		}
	}
}
