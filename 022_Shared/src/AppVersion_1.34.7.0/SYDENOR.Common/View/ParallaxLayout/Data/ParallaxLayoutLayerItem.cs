/*
 * One element of a layer: its name, used as the node Id; its asset name, passed to the asset
 * provider; its unscaled rectangle; and its opacity.
 */
using Evtero;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public class ParallaxLayoutLayerItem
    {
        public ParallaxLayoutLayerItem(string name, string assetName, Rectangle rect, float opacity)
        {
            Name = name;
            AssetName = assetName;
            Rect = rect;
            Opacity = opacity;
        }

        public string Name { get;}

        public string AssetName { get; }

        public Rectangle Rect { get; }

        public float Opacity { get; }
    }
}
