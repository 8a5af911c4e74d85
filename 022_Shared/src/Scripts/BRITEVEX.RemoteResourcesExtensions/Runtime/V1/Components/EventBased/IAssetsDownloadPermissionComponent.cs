/*
 * Holds one global download permission and per-tag permissions, and raises an event when either
 * changes.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.RemoteResourcesExtensions
{
    public interface IAssetsDownloadPermissionComponent
    {
        event Action<bool> GlobalPermissionUpdated;
        event Action<string, bool> TagPermissionUpdated;

        void UpdateGlobalPermission(bool value);
        
        bool HasGlobalPermission { get; }
        bool HasTagPermission(string tag);

        /// <summary>
        /// Awaitable tag query; HasTagPermission answers the same question synchronously.
        /// </summary>
        Task<bool> GetTagPermission(string tag);
    }
}
