/*
 * Downloads every distinct logo and background image named in an album config, running all loads
 * in parallel. It collects the returned streams by URL. If the token was not cancelled, it hands
 * them to an optional images provider. The result is true on completion and false on cancellation.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Assets;

namespace BRITEVEX.ShinyWand.Command
{
    public class ShinyWandImagesCacheCommand
    {
        private readonly IWebImageLoader _loader;

        public ShinyWandImagesCacheCommand(IWebImageLoader loader)
        {
            _loader = loader;
        }

        /// <summary>
        /// Runs with no provider, so the images are loaded but nothing is stored.
        /// </summary>
        public Task<bool> Execute(AlbumStateAndConfig albumConfigAndState, CancellationToken token)
        {
            return Execute(albumConfigAndState, null, token);
        }

        public async Task<bool> Execute(AlbumStateAndConfig albumConfigAndState, ShinyWandImagesProvider imagesProvider, CancellationToken token)
        {
            var tasks = new List<Task<Unit>>();
            var assets = new Dictionary<string, Stream>();
            
            // Empty or null URLs are dropped and repeats collapse; two sets that share logo "a"
            // and have one empty background yield just one load.
            var urls = albumConfigAndState.Config.Sets
                .SelectMany(s => new[] {s.LogoUrl, s.BackgroundUrl})
                .Where(s => !string.IsNullOrEmpty(s))
                .Distinct()
                .ToArray();

            foreach (var url in urls)
            {
                var task = LoadImage(url, assets, token);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);

            // After cancellation nothing is stored and false is returned, even if some loads
            // finished.
            if (token.IsCancellationRequested)
            {
                return false;
            }
            
            imagesProvider?.Store(assets);

            return true;
        }

        private Task<Unit> LoadImage(string url, Dictionary<string, Stream> assets, CancellationToken token)
        {
            return _loader
                .Load(url, token)
                .Then(stream =>
                {
                    if (stream != null)
                    {
                        // A null stream is skipped, so the dictionary can hold fewer entries than
                        // there were URLs.
                        assets[url] = stream;
                    }
                }, token);
        }
    }
}
