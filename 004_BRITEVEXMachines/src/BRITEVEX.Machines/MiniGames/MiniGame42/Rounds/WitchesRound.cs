/*
 * Round played in the round3 scene, with all logic from BaseRound.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class WitchesRound : BaseRound
    {
        protected override string ScenePath
        {
            get { return "bonus/round3/scene.object"; }
        }
    }
}
