/*
 * Shows the jackpot cheat popup for a controller and reduces its result to a pair of cheat type
 * label and cheat value.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using Core;

namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	public partial class JackpotCheatCommand
	{
		private readonly UIFactory _uiFactory;

		public JackpotCheatCommand(UIFactory uiFactory)
		{
			_uiFactory = uiFactory;
		}

		public async Task<Tuple<string, int>> Execute(UIControllerBase controller)
		{
			OperationResult<JackpotCheatPopupResult> obj = await CreateAndShowPopup(controller);
			// The chosen cheat is returned only when the popup completed and its result asks to
			// send; any other outcome returns an empty type with value 0.
			if (obj.IsCompleted && obj.Result.DoSendCheat)
			{
				JackpotCheatModel cheatModel = obj.Result.CheatModel;
				return new Tuple<string, int>(cheatModel.CheatType, cheatModel.CheatValue);
			}
			return new Tuple<string, int>(string.Empty, 0);
		}
	}
}
