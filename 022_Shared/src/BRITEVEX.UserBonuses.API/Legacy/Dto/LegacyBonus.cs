/*
 * Legacy listing entry: the shared bonus fields plus its creation timestamp.
 */
using ApiCommunication.Dto;
using SYDENOR.Common.Dal.Model.UniformRequest.Base;

namespace BRITEVEX.UserBonuses.API.Legacy.Dto
{
	public class LegacyBonus : LegacyBonusInfoBase
	{
		public long createdTs;
	}
}
