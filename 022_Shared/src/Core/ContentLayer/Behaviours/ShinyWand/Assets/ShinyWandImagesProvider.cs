/*
 * Keeps image nodes keyed by URL so screens can look up prefetched images. Store wraps each stream
 * in an ImageStreamNode bound to the game. Dispose releases every node and empties the map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Evtero;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.ShinyWand.Assets
{
    public class ShinyWandImagesProvider : IDisposable
    {
        private readonly Game _game;
        private readonly ConcurrentDictionary<string, ImageStreamNode> _storage = new ConcurrentDictionary<string, ImageStreamNode>();

        public ShinyWandImagesProvider(Game game)
        {
            _game = game;
        }

        public void Store(Dictionary<string, Stream> assets)
        {
            foreach (var key in assets.Keys)
            {
                // TryAdd leaves an existing key untouched, so the first stream stored for a URL
                // wins and later ones are not kept.
                _storage.TryAdd(key, 
                    new ImageStreamNode(_game).SetStream(assets[key]));
            }
        }
        
        public bool TryGet(string key, out ImageStreamNode value)
        {
            return _storage.TryGetValue(key, out value);
        }

        public void Dispose()
        {
            foreach (var key in _storage.Keys)
            {
                _storage[key].Dispose();
            }
            _storage.Clear();
        }
    }
}
