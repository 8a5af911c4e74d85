/*
 * Read-only result of building a layout config: the whole layout's rectangle in unscaled layout
 * units and its layers. ParallaxNode scales both of these to fit its viewport.
 */
using System.Collections.Generic;
using Evtero;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public class ParallaxLayoutConfig
    {
        public const string LayoutConfigAssetName = "layout_config";

        public ParallaxLayoutConfig(IEnumerable<ParallaxLayoutLayerConfig> layers, Rectangle rect)
        {
            Layers = layers;
            Rect = rect;
        }
        public Rectangle Rect { get; }

        public IEnumerable<ParallaxLayoutLayerConfig> Layers { get; }
    }
}
