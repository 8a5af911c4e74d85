/*
 * Deeplink chosen when open equals dashes_info. It keeps only the parsed parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class DashesDeeplink : DeeplinkBase
    {
        public DashesDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }
    }
}
