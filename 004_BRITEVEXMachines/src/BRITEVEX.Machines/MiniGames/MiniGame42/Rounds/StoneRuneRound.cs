/*
 * Round played in the round1 scene, with all logic from BaseRound.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class StoneRuneRound : BaseRound
    {
        protected override string ScenePath
        {
            get { return "bonus/round1/scene.object"; }
        }
    }
}
