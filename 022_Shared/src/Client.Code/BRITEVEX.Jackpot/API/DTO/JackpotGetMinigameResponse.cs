/*
 * Adds an expired flag and a machine id to the create-minigame response fields.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
    public class JackpotGetMinigameResponse : JackpotCreateMinigameResponse
	{
	    public bool expired;
	    public int machine_id;
	}
}
