/*
 * Keeps, per game ID, a list holding one remote resource built from that game's model, and hands
 * out copies on request. SetGames replaces the whole map, and until it runs GetRemoteResources
 * returns an empty list. The copies are shallow clones, so a caller such as the bundle initializer
 * can change Offset, Size or version without touching the stored entries.
 */
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceProvider : IRemoteResourceProvider<int, RemoteResource>
    {
        private readonly UriResolver _uriResolver;
        private Dictionary<int, List<RemoteResource>> _remoteResources;

        public RemoteResourceProvider(UriResolver uriResolver)
        {
            _uriResolver = uriResolver;
        }

        public List<RemoteResource> GetRemoteResources(int bundleId)
        {
            var result = new List<RemoteResource>();
            if (_remoteResources != null && _remoteResources.ContainsKey(bundleId))
            {
                result.AddRange(_remoteResources[bundleId].Select(p => p.Clone()));
            }
            return result;
        }

        public void SetGames(IEnumerable<GameModel> games)
        {
            _remoteResources = games.ToDictionary(
                g => g.GameId, 
                g => new List<RemoteResource>
                {
                    new RemoteResource
                    {
                        BundleId = g.GameId,
                        Url = _uriResolver.ResolveResource(g.ResourceFile),
                        FileName = g.ResourceFile.Substring(g.ResourceFile.IndexOf('/') + 1),
                        ResourceVersion = g.Version,
                        Size = 0
                    }
                });
        }
    }
}
