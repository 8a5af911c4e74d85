/*
 * Wraps a multi-jackpot model DTO in an IShowPopupEventInfo so it can travel with a popup event;
 * the constructor stores the reference as given.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
	public class JackpotWinShowPopupEventInfo : IShowPopupEventInfo
	{
		public readonly MultiJackpotModelDto ModelDto;

		public JackpotWinShowPopupEventInfo(MultiJackpotModelDto modelDto)
		{
			ModelDto = modelDto;
		}
	}
}
