/*
 * Set-style helpers over arrays of user messages that match messages by Id. Each helper returns a
 * new array and leaves its inputs unchanged.
 */
using BRITEVEX.InApp.API.Model;
using System.Linq;

namespace BRITEVEX.InApp.API.UserMessages
{
    public static class UserMessagesExtensions
    {
        /// <summary>
        /// Sorts the whole merged array by ascending Priority, not only the added messages. OrderBy
        /// is stable, so messages with equal priority keep existing-before-new order.
        /// </summary>
        public static UserMessageModel[] AddMessagesToListByType(this UserMessageModel[] messagesList, UserMessageModel[] newMessages, MessageType type)
        {
            return messagesList
                .Concat(newMessages.Where(m => type == m.Data.Type))
                .OrderBy(m => m.Priority)
                .ToArray();
        }

        public static UserMessageModel[] RemoveMessagesFromList(this UserMessageModel[] messagesList, long[] messagesToRemove)
        {
            return messagesList.Where(message => !messagesToRemove.Any(removeId => removeId == message.Id)).ToArray();
        }

        public static UserMessageModel[] FilterDuplicateMessages(this UserMessageModel[] messagesList, UserMessageModel[] messagesToFilter)
        {
            // Keeps messages whose Id does not appear in messagesToFilter. For example, ids
            // [1,2,3] filtered against [2] give [1,3].
            return messagesList.Where(message => messagesToFilter.All(m => m.Id != message.Id)).ToArray();
        }

        public static long[] FilterUnknownMessages(this UserMessageModel[] messagesList, long[] ids)
        {
            // Keeps the input ids that match some message, in their original order and including
            // duplicates.
            return ids.Where(id => messagesList.Any(message => message.Id == id)).ToArray();
        }

        public static bool IsEqual(this UserMessageModel[] messagesList, UserMessageModel[] newMessage)
        {
            // Compares lengths and checks Id matches in one direction only. So [1,1] and [1,2]
            // count as equal, because both 1s find a match.
            return messagesList.Length == newMessage.Length && messagesList.Where(m1 => newMessage.Any(m2 => m1.Id == m2.Id)).ToArray().Length == messagesList.Length;
        }
    }
}
