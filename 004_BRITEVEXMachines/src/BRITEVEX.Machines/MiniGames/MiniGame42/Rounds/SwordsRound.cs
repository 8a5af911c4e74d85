/*
 * Round played in the round2 scene, with all logic from BaseRound.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class SwordsRound : BaseRound
    {
        protected override string ScenePath
        {
            get { return "bonus/round2/scene.object"; }
        }
    }
}
