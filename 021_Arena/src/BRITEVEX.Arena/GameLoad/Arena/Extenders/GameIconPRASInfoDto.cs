/*
 * Asset shape whose machine ids PRASGameManiaMachinesExtender passes to the session's games.
 */
namespace BRITEVEX.Arena.Load.Extenders
{
    public class GameIconPRASInfoDto
    {
        public int[] innerCircleMachineIds;
    }
}
