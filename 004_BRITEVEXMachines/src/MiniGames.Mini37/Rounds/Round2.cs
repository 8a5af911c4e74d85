/*
 * Round scene that loads the second round's scene file and keeps all of the base round's behaviour
 * unchanged.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class Round2 : BaseRound
    {
        protected override string ScenePath => @"bonus/round2/scene.object";

        internal Round2(Panel panel, PlayersProvider provider)
            : base(panel, provider)
        {
        }
    }
}
