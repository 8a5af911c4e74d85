/*
 * Carries a single GameModel in a public field, with no behaviour.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Machines.Tournamania
{
    public class StartTournamaniaDto
    {
        public GameModel GameInfo;
    }
}
