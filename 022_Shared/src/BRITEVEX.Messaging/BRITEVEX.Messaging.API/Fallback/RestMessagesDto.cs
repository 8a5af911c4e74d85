/*
 * DTO class with no members of its own.
 */
namespace BRITEVEX.Messaging.Fallback
{
    public class RestMessagesDto
    {
    }
}
