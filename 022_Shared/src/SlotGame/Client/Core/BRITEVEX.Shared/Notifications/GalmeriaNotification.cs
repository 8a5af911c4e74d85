/*
 * Returns true when the parameter dictionary is non-null and contains either of two message id
 * keys; a null dictionary gives false.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Notifications
{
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
