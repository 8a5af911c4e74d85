/*
 * Declares mapping of the info response DTO to a TimeBonusesInfoModel.
 */
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Contracts
{
	public interface ITimeBonusesModelBuilder
	{
		TimeBonusesInfoModel BuildInfoModel(TimeBonusesInfoResponseDto dto);
	}
}
