/*
 * Fallback deeplink for URLs that match no known key. It keeps only the parsed parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class StubDeeplink : DeeplinkBase
    {
        public StubDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }
    }
}
