/*
 * Deeplink chosen when open equals sloto_club. It keeps only the parsed parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class SlotoClubDeeplink : DeeplinkBase
    {
        public SlotoClubDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }
    }
}
