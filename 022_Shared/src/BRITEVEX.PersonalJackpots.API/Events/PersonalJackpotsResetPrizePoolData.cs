/*
 * Event payload naming a model key and the ids of the jackpots that were won.
 */
using System.Collections.Generic;

namespace BRITEVEX.PersonalJackpots.API.Events
{
    public class PersonalJackpotsResetPrizePoolData
    {
        public readonly string KeyModel;
        /// <summary>
        /// The list is stored as passed, so the caller's later edits show through.
        /// </summary>
        public readonly List<string> WonJackpotsIds;

        public PersonalJackpotsResetPrizePoolData(string keyModel, List<string> wonJackpotsIds)
        {
            KeyModel = keyModel;
            WonJackpotsIds = wonJackpotsIds;
        }
    }
}
