/*
 * Raffle settings type constructed with a dynamic configuration; it exposes no members.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Raffles
{
    public class RafflesSettings
    {
        public RafflesSettings(IDynamicConfig dynamicConfig)
        {
        }
    }
}
