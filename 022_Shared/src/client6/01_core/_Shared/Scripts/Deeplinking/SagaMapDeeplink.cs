/*
 * Deeplink chosen when open equals saga_map. It keeps only the parsed parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class SagaMapDeeplink : DeeplinkBase
    {
        public SagaMapDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }
    }
}
