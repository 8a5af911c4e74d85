/*
 * Turns the DTO tree read from the layout JSON into config objects. The root rectangle becomes the
 * layout rectangle, and the root child named "layers" supplies the layers. Each layer's children
 * become items with a name, asset name, rectangle and opacity. Only the two levels below "layers"
 * are read; deeper children are ignored.
 */
using System.Linq;
using Evtero;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public class ParallaxLayoutConfigBuilder : IParallaxLayoutConfigBuilder
    {
        public ParallaxLayoutConfig Build(ParallaxLayoutConfigDto configDto)
        {
            var globalRect = BuildRectangle(configDto.r);
            // First throws if no root child is named "layers"; any later child with that name is
            // ignored.
            return new ParallaxLayoutConfig(configDto.c.First(c => c.n == "layers").c.Select(BuildLayerConfig).ToList(),
                globalRect);
        }

        private ParallaxLayoutLayerConfig BuildLayerConfig(ParallaxLayerDataDto layerDto)
        {
            var layerRect = BuildRectangle(layerDto.r);
            var items = layerDto.c.Select(BuildLayerItemConfig).ToList();
            return new ParallaxLayoutLayerConfig(layerDto.n, items, layerRect);
        }

        private ParallaxLayoutLayerItem BuildLayerItemConfig(ParallaxLayerDataDto layerItemDto)
        {
            var itemRect = BuildRectangle(layerItemDto.r);
            var itemOpacity = layerItemDto.o;
            return new ParallaxLayoutLayerItem(layerItemDto.n, layerItemDto.an, itemRect, itemOpacity);
        }

        private static Rectangle BuildRectangle(RectangleDto rectDto)
        {
            return new Rectangle(rectDto.x, rectDto.y, rectDto.w, rectDto.h);
        }
    }
}
