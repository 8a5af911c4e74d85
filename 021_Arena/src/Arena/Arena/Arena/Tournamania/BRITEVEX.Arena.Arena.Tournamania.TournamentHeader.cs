/*
 * Holds a single public boolean flag named My, with no other members.
 */
namespace BRITEVEX.Arena.Arena.Tournamania
{
	public class TournamentHeader
	{
		public bool My;
	}
}
