/*
 * Deeplink chosen when open equals sloto_quest. It keeps only the parsed parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class SlotoQuestDeeplink : DeeplinkBase
    {
        public SlotoQuestDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }
    }
}
