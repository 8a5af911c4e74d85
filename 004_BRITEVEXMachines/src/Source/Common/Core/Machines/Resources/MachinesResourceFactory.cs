/*
 * Resource factory for machine assets. It sends paths that start with the first configured game id
 * to the extra game-specific content provider and passes all other paths to the base lookup. It
 * also loads polyline sheets from the config folder, parsing the raw stream when the normal load
 * returns nothing.
 */
using System.IO;
using ContentSystem;
using ContentSystem.Resources;
using Evtero;
using Evtero.Content;
using Evtero.Media;
using Evtero.Polyline;
using SYDENOR.Common;

namespace BRITEVEX.Machines.Resources
{
    public class MachinesResourceFactory : ResourceFactory
    {
        public MachinesContentProvider MachinesContentProvider;
        private readonly Game _game;
        private string[] _gameIds;
        
        public MachinesResourceFactory(MachinesContentProvider contentProvider, Game game, string[] gameIds) : base(contentProvider)
        {
            _game = game;
            MachinesContentProvider = contentProvider;
            _gameIds = gameIds;
        }

        protected override ContentNode GetContentNode(string fullPath)
        {
          
            // Only the first entry of _gameIds is checked, and only as a prefix at position 0. An
            // empty array sends every path to the base lookup.
            if (_gameIds.Length != 0 && fullPath.IndexOf(_gameIds[0]) == 0 )
            {
                // The first four characters are dropped before the folder path is looked up in the
                // extra provider.
                var tempfullPath = fullPath.Substring(4, fullPath.Length - 4);
                
                // Convert.ToInt16 throws if the first game id is not numeric or falls outside the
                // Int16 range.
                return MachinesContentProvider.GetProvider(System.Convert.ToInt16(_gameIds[0])).Get(PathUtils.GetFolderPath(tempfullPath));
            }
            return base.GetContentNode(fullPath);
        }
        
        public PolylineSheet LoadPolylineSheet(string filename)
        {
            string str = this.GetConfigFolder() + "/" + filename;
            PolylineSheet asset = Load<PolylineSheet>(str);
            // If the typed load returns null, the file is opened as a raw stream and parsed by the
            // platform's polyline provider.
            if (asset == null)
            {
                Stream stream = this.OpenStream(str, null);
                // A missing file yields null instead of an exception.
                if (stream == null)
                    return null;
                var polylineSheet = _game.MediaProviders.GetProvider<Evtero.Polyline.IResourceProvider>().GetPolylineSheet(stream);
                stream.Dispose();
                return polylineSheet;
            }
            return asset;
        }

        public string GetConfigFolder()
        {
            return MachinesContentProvider.GetConfigFolder();
        }
    }
}
