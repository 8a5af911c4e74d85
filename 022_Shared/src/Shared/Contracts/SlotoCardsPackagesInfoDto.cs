/*
 * Serializes card package infos as an array of dictionaries under "SlotoCardsInfo", each one
 * produced by SlotoCardInfoDto.Serialize in array order.
 */
using Evtero.Utils;
using System.Collections.Generic;
using System.Linq;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class SlotoCardsPackagesInfoDto : IFastSerializable
    {
        [Serialization("SlotoCardsInfo")]
        public SlotoCardInfoDto[] SlotoCardsInfo;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "SlotoCardsInfo", SlotoCardsInfo.Select(f => f.Serialize()).ToArray() }
            };
            return result;
        }
    }
}
