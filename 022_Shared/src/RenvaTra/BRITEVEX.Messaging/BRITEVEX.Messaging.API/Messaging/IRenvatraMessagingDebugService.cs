using System.Threading.Tasks;

namespace BRITEVEX.Messaging
{
    /// <summary>
    /// Debug service for renvatra messaging framework
    /// </summary>
    public interface IRenvatraMessagingDebugService
    {
        /// <summary>
        /// Initializes all dependencies in debug cheats
        /// </summary>
        Task Start();
    }
}
