/*
 * Deeplink chosen when the oneconnect key is present. It also exposes the page and payload
 * parameters, and each one is null when its key is absent.
 */
using System.Collections.Generic;
using Evtero.Ext;

namespace BRITEVEX.Shared.Deeplinking
{
    public class OneConnectDeeplink : DeeplinkBase
    {
        private const string OneConnectPageKey = "page";
        private const string OneConnectPayloadKey = "payload";

        public OneConnectDeeplink(Dictionary<string, string> parameters) : base(parameters)
        {
            Page = parameters.GetWithDefault(OneConnectPageKey, (string) null);
            Payload = parameters.GetWithDefault(OneConnectPayloadKey, (string) null);
        }

        public string Page { get; }
        public string Payload { get; }
    }
}
