/*
 * Round scene that loads the third round's scene file and keeps all of the base round's behaviour
 * unchanged.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class Round3 : BaseRound
    {
        protected override string ScenePath => @"bonus/round3/scene.object";

        internal Round3(Panel panel, PlayersProvider provider)
            : base(panel, provider)
        {
        }
    }
}
