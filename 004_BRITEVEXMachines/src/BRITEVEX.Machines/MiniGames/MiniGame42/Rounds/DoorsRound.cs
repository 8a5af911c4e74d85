/*
 * Round played in the round4 scene, with all logic from BaseRound.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class DoorsRound : BaseRound
    {
        protected override string ScenePath
        {
            get { return "bonus/round4/scene.object"; }
        }
    }
}
