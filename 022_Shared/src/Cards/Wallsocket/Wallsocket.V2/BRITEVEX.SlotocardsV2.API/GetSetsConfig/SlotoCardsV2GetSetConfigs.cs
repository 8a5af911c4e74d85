/*
 * Holds one event name string, GetSetConfigsEvent.
 */
using BRITEVEX.SlotoCardsV2.API.Model;

namespace BRITEVEX.SlotoCardsV2.API.GetSetsConfig
{
    public static class SlotoCardsV2GetSetConfigs
    {
        public const string Event = "GetSetConfigsEvent";
    }
}
