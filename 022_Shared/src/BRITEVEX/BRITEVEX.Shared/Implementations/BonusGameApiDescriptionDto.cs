/*
 * Bonus game descriptions by id, type and info; games defaults to an empty array, not null.
 */
using Core.Utils;

namespace BonusGame.Api.Model.Dto
{
	public class BonusGameApiDescriptionDto
	{
		public BonusGameInfoDto[] games = Array<BonusGameInfoDto>.Empty;
	}

	public class BonusGameInfoDto
	{
		public string gameId;
		public string type;
		public object info;
	}
}
