/*
 * Forwards out-of-coins flow parameters through the generic command proxy as the "RunOutOfCoins"
 * command of "PlayOnLowBet", returning the proxy's task unchanged.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.PlayOnLowBet.Params;

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    public class PlayOnLowBetProxyCommand
    {
        private readonly GenericCommandProxy _genericCommandProxy;
        
        public PlayOnLowBetProxyCommand(GenericCommandProxy genericCommandProxy)
        {
            _genericCommandProxy = genericCommandProxy;
        }
        
        public System.Threading.Tasks.Task Execute(OutOfCoinsFlowParams parameters)
        {
            return _genericCommandProxy.Execute("PlayOnLowBet", "RunOutOfCoins", parameters);
        }
    }
}
