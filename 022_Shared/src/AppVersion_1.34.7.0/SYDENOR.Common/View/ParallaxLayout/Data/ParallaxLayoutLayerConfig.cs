/*
 * One layer of a built layout: its name, which ParallaxNode uses as the layer node's Id, its
 * rectangle in layout units, and its items in config order.
 */
using System.Collections.Generic;
using Evtero;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public class ParallaxLayoutLayerConfig
    {
        public ParallaxLayoutLayerConfig(string name, IEnumerable<ParallaxLayoutLayerItem> items, Rectangle rect)
        {
            Name = name;
            Items = items;
            Rect = rect;
        }

        public string Name { get; }

        public Rectangle Rect { get; }

        public IEnumerable<ParallaxLayoutLayerItem> Items { get; }
    }
}
