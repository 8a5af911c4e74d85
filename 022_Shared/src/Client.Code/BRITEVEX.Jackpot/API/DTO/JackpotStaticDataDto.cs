/*
 * Jackpot static info list whose getter replaces null with an empty array.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotStaticDataDto
	{
		public JackpotInfoDto[] jackpots_info; 

		public JackpotInfoDto[] JackpotsInfo => jackpots_info ?? (jackpots_info = new JackpotInfoDto[0]);
	}
}
