/*
 * Declares a builder that reports whether it handles a BonusTypeId and builds a process action
 * model from an untyped dto object.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;

namespace BRITEVEX.TimeBonuses.RemoteApi.Contracts
{
	public interface IProcessActionModelBuilder
	{
		bool CanBuild(BonusTypeId bonusTypeId);
		TimeBonusesProcessActionModelBase Build(object dto);
	}
}
