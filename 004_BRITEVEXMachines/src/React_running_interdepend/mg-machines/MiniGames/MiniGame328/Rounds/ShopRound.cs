/*
 * Shop round with eight items. Before handing result waiting to the base round, it asks the panel
 * to replay the map's level animation, which happens only when no win position is set.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    internal class ShopRound : BaseRound
    {
        protected override string ScenePath
        {
            get
            {
                return "bonus/round0/scene.object";
            }
        }

        protected override int ItemsCount
        {
            get { return 8; }
        }

        public override Task<BigCityDto> WaitForResult(Processor processor)
        {
            _panel.MapStartAnimation();
            return base.WaitForResult(processor);
        }
    }
}
