/*
 * Same CanBuild and Build shape as the process action builder, but it produces a settings model.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;

namespace BRITEVEX.TimeBonuses.RemoteApi.Contracts
{
	public interface ISettingsModelBuilder
	{
		bool CanBuild(BonusTypeId bonusTypeId);
		TimeBonusSettingsModelBase Build(object dto);
	}
}
