/*
 * Asynchronous in-app message API. It fetches all, filtered or event-triggered messages, marks one
 * as viewed, prepares assets into a string dictionary, reports user actions, and exposes a
 * maintenance flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface IInAppApiService
    {
        bool IsInMaintenance { get; }

        /// <summary>
        /// The filter ids are passed as a single string.
        /// </summary>
        Task<UserMessageModel[]> GetFilteredInAppsTask(string inAppsIds);

        Task<UserMessageModel[]> GetInAppsTask();

        Task<UserMessageModel[]> GetInAppsTask(InAppEventType inAppEventType, string eventValue);

        Task UpdateViewedInApp(long id);

        Task<Dictionary<string, string>> PrepareInAppAssets(UserMessageModel[] models);

        Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId);
    }
}
