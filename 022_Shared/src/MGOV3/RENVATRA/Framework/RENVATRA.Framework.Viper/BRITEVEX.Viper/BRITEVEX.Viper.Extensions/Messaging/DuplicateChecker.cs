/*
 * Records handled message ids in a list; lookups scan the list, and ids stay recorded until
 * RemoveId removes them.
 */
using System.Collections.Generic;

namespace BRITEVEX.Viper.Extensions.Messaging
{
    public class DuplicateChecker : IDuplicateChecker
    {
        public bool IsDuplicate(string messageId)
        {
            return handledMessages.Contains(messageId);
        }

        public void AddId(string messageId)
        {
            // List.Add keeps repeated ids, and List.Remove takes out only the first match.
            handledMessages.Add(messageId);
        }

        public void RemoveId(string messageId)
        {
            handledMessages.Remove(messageId);
        }

        private List<string> handledMessages = new List<string>();
    }
}
