using System.Threading.Tasks;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Notifications
{
    /// <summary>
    /// Messaging system interface generic
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <remarks>
    /// T is a message that can convert to and from native implementation
    /// </remarks>
    public interface IMessaging<T>
    { 
        Task<IEnumerable<T>> LoadAll();

        bool Remove(T item);
    }
}
