/*
 * Asynchronous contract that fetches a RestMessagesDto from a REST messages source.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Messaging.Fallback
{
    public interface IRestMessagesApi
    {
        Task<RestMessagesDto> GetRestMessages();
    }
}
