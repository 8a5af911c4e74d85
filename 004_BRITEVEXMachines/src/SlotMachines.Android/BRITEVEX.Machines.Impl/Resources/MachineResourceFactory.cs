/*
 * Creates one resource manager per root path from a map of path-keyed content managers, and caches
 * it so repeated calls for the same root return the same instance. Dispose disposes every cached
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evtero.Content;

using SYDENOR.Common.Resources;

namespace BRITEVEX.Machines.Resources
{
    public class MachineResourceFactory : IDisposable
    {
        #region Fields

        private readonly Dictionary<string, IResourceManager> _cache = new Dictionary<string, IResourceManager>( );

        private readonly int _gameId;
        private readonly Dictionary<string, IHierarchicContentManager> _map;

        #endregion

        #region Constructors and Destructors

        public MachineResourceFactory( Dictionary<string, IHierarchicContentManager> map, int gameId )
        {
            _map = map;
            _gameId = gameId;
        }

        #endregion

        #region Public Methods and Operators

        public IResourceManager Create( string root )
        {
            IResourceManager result;
            if( _cache.TryGetValue( root, out result ) )
            {
                return result;
            }

            // Keys are matched as plain string prefixes of root; the prefix and any leading
            // slashes are cut, so for root "slots/a" the keys "slots/a" and "slots/a/hd" become ""
            // and "hd".
            var localMap = _map.Where( kv => kv.Key.StartsWith( root ) ).Select( kv => new KeyValuePair<string, IHierarchicContentManager>( kv.Key.Substring( root.Length ).TrimStart( '/' ), kv.Value ) )
                .ToDictionary( kv => kv.Key, kv => kv.Value );

            IHierarchicContentManager cm;

            // Without an entry for the root itself, a new node under the empty-key manager of the
            // full map becomes the root, and every matched manager is re-parented to it; with no
            // match at all, ResourceException is thrown.
            if( !localMap.TryGetValue( string.Empty, out cm ) )
            {
                if( localMap.Any( ) )
                {
                    var p = _map[ string.Empty ];
                    var child = new ContentManagerNode( p )
                    {
                        Tag = root
                    };
                    foreach( var kv in localMap )
                    {
                        kv.Value.Parent = null;
                        kv.Value.Parent = child;
                    }

                    cm = child;
                }
                else
                {
                    throw new ResourceException( );
                }
            }

            // The root's own entry is passed separately, so it is dropped from the child map.
            localMap.Remove( string.Empty );

            result = new MachineResourceManager( cm, localMap ) { GameId = _gameId };
            _cache.Add( root, result );

            return result;
        }

        public void Dispose( )
        {
            foreach( var resourceManager in _cache.Values )
            {
                resourceManager.Dispose( );
            }
        }

        #endregion
    }
}
