using System.Collections.Generic;

namespace BRITEVEX.Shared.Notifications
{
    // Tells a Galmeria push from the keys the Galmeria SDK puts in its payload: the rich message id (apbcd) or the message id (p).
    public static class GalmeriaNotification
    {
        private const string RichMessageIdKey = "apbcd";
        private const string MessageIdKey = "p";

        public static bool HasGalmeriaKeyFacade(IDictionary<string, string> parameters)
        {
            return parameters != null && (parameters.ContainsKey(RichMessageIdKey) || parameters.ContainsKey(MessageIdKey));
        }
    }
}
