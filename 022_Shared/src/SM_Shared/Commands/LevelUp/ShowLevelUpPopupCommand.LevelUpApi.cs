/*
 * Adapts the API's level-up command to this class's own Execute overload.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.LevelUp.API.Command;
using BRITEVEX.LevelUp.API.Model;

namespace BRITEVEX.Shared.LevelUp
{
	public partial class ShowLevelUpPopupCommand : IShowLevelUpPopupCommand
	{
		/// <summary>
		/// Explicit implementation, so it is reachable only through IShowLevelUpCommand. It needs a
		/// ControllerBase and throws ArgumentException for any other controller, null included.
		/// </summary>
		Task IShowLevelUpCommand.Execute(IControllerBase controller, global::BRITEVEX.LevelUp.API.Model.LevelUpPopupInfo info, LevelUpPromotionData promotionData, Action<int> updateBalance)
		{
			var controllerBase = controller as ControllerBase;
			if (controllerBase == null)
			{
				throw new ArgumentException("The level-up popup is shown by a controller (ControllerBase)", nameof(controller));
			}

			// Copies the six popup fields from the API model into the shared LevelUpPopupInfo type
			// before delegating.
			return Execute(controllerBase, new LevelUpPopupInfo
			{
				MaxBet = info.MaxBet,
				SpecialBonus = info.SpecialBonus,
				MaxMegaBonus = info.MaxMegaBonus,
				CoinsGift = info.CoinsGift,
				Level = info.Level,
				TrsPoints = info.TrsPoints
			}, updateBalance);
		}
	}
}
