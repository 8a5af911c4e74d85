/*
 * Wraps a template spin response, subtracts the total bet from its user balance at construction
 * and exposes the template's bet value. Build returns the same instance that was modified, not a
 * copy.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.Desc;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.GameMode
{
    public class SpinResponseBuilder
    {
        public readonly double Bet;
        
        private readonly SpinResponseEx _response;

        public SpinResponseBuilder(double totalBet, SpinResponseEx response)
        {
            _response = response;
            _response.UserStatus.Balance -= totalBet;
            Bet = _response.Bet.BetValue;
        }

        public SpinResponseEx Build()
        {
            return _response;
        }
    }
}
