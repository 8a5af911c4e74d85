/*
 * On initialization, asks the injected handler for remote resources once per tag in
 * RemoteResourcesTags, in list order.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    /// Requests remote resources with required tags
    /// </summary>
    public class RemoteResourcesRequestorComponent : SlotComponentBase
    {
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;

        public List<string> RemoteResourcesTags { get; set; }

        public RemoteResourcesRequestorComponent(IRemoteAssetsHandler remoteAssetsHandler)
        {
            _remoteAssetsHandler = remoteAssetsHandler;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // RemoteResourcesTags must be assigned before initialization. A null list throws here,
            // and an empty list requests nothing.
            foreach (var tag in RemoteResourcesTags)
            {
                _remoteAssetsHandler.RequestResources(tag);
            }
        }
    }
}
