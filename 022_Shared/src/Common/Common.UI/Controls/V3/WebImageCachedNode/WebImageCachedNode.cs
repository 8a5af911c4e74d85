/*
 * Adds a scoped cache in front of web image loading. LoadAsync moves the work to the scene thread.
 * There, a cache hit assigns the cached frame sheet and raises LoadedFromCache, while a miss sets
 * Url on a background task so the base node loads it. A successful load stores the sheet under the
 * URL and scope. Disposing the node removes its whole scope from the repository.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Src.Utils;
using SYDENOR.Common.Network;
using XLog;

namespace SYDENOR.Common.UI.Controls.V3.WebImageCachedNode
{
    public class WebImageCachedNode : WebImageNode
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebImageCachedNode));
        private readonly ImageCacheRepository _imageCacheRepository;
        private string _scope;

        public event Action LoadedFromCache = () => { };

        public WebImageCachedNode(Game game, IWebImageLoader webImageLoader, bool loadInQueue = true)
            : base(game, webImageLoader, loadInQueue)
        {
            _imageCacheRepository = ImageCacheRepository.GetInstance();
            Loaded += OnLoaded;
        }

        public void LoadAsync(string url, string scope)
        {
            // A null or whitespace URL or scope only logs an error and returns, leaving the
            // previous scope in place.
            if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(scope))
            {
                Log.Error("Argument cannot be null or whitespace");
                return;
            }
           
            _scope = scope;
            
            if (Guard.GetThreadType() == Guard.ThreadType.Scene)
            {
                HandleImage(url, _scope);                
            }
            else
            {
                // The lambda reads _scope when it runs, so a later LoadAsync call made before then
                // changes the scope it uses.
                Game.MarshalAsync(() => HandleImage(url, _scope));
            }                                             
        }
        
        private void HandleImage(string url, string scope)
        {
            if (_imageCacheRepository.TryGetCache(url, scope, out var cache))
            {
                SpriteReferenceNode.SpriteFrameSheetReference = cache.SpriteFrameSheet;
                LoadedFromCache.Invoke();
            }
            else
            {
                Task.Run(() => Url = url);
            }
        }

        private void OnLoaded(bool isSuccess)
        {
            if(isSuccess)
                _imageCacheRepository.TryAddItem(Url, _scope, SpriteFrameSheetReference);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _imageCacheRepository.RemoveScope(_scope);
        }        
    }
}
