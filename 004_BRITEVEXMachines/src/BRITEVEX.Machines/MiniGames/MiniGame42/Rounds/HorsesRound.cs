/*
 * Round played in the round0 scene, with its pick logic inherited from BaseRound.
 */
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class HorsesRound : BaseRound
    {
        protected override string ScenePath
        {
            get { return "bonus/round0/scene.object"; }
        }
    }
}
