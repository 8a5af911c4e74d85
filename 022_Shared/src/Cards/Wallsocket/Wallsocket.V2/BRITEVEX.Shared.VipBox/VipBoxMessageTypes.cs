/*
 * Message type strings for the VIP box, visible only inside their assembly. They compare by exact
 * text, case included.
 */
namespace BRITEVEX.Shared.VipBox
{
    internal static class VipBoxMessageTypes
    {
        public const string NewChatMessage = "newChatMessage";
        public const string RemoveChatMessage = "removeChatMessage";
        public const string ManagerProfileUpdate = "managerProfileUpdate";
    }
}
