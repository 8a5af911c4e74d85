using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	// The rest of JackpotCheatCommand: the jackpot cheat popup, created by the command's UI factory and shown by the
	// controller that asked for it (with its overlay while the popup loads).
	public partial class JackpotCheatCommand
	{
		private Task<OperationResult<JackpotCheatPopupResult>> CreateAndShowPopup(UIControllerBase controller)
		{
			return controller.CreateAndShowPopup<JackpotCheatPopupResult, UIControllerBase, AbstractNode>(
				() => _uiFactory.Create<JackpotCheatPopup>(true));
		}
	}
}
