using System;
using BRITEVEX.Clans.API.Chests.ClanChestEligibility.Model;

namespace BRITEVEX.Clans.API.Chests.ClanChestEligibility.Service
{
    /// <summary>
    /// Represents a service for handling various clan chest eligibility messages.
    /// Responsible for caching and providing access to <see cref="ClanChestsEligibilityModel"/> message models,
    /// enabling efficient management and communication of chest eligibility information.
    /// </summary>
    public interface IClanChestsEligibilityMessageService : IDisposable
    {
        /// <summary>
        /// Adds the given chest eligibility model to the message cache, ensuring that it is readily available for processing.
        /// </summary>
        /// <param name="model">The chest eligibility model containing the library of clan chests eligibility to be cached.</param>
        void AddMessageToCache(ClanChestsEligibilityModel model);
        
        /// <summary>
        /// Retrieves all cached chest eligibility messages and clears the cache in a single operation.
        /// </summary>
        /// <returns>An array of cached chest eligibility messages.</returns>
        ClanChestsEligibilityModel[] GetAndClearMessageCache();
        
        /// <summary>
        /// Raised when a new message is received.
        /// </summary>
        event Action ReceivedNewMessage;
        
        /// <summary>
        /// Indicates whether the service has messages available in the cache or not.
        /// </summary>
        bool HasMessages { get; }
    }
}
