/*
 * Links a machine id to its jackpot eligibility screens, as received.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotMachineInfoDto
	{
		public int machine_id;
		public JackpotEligibilityScreenDto[] eligibility_screens;
	}
}
