/*
 * Bundles the layer objects, the item slot containers and a size. ItemContainers exposes the
 * passed list itself as read-only, so later changes to that list still show through.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxLayoutData
    {
        public ParallaxLayoutData(
            IEnumerable<ParallaxLayoutLayer> layers, 
            List<ContainerNode> itemContainers, 
            Size size)
        {
            Layers = layers;
            ItemContainers = itemContainers;
            Size = size;
        }

        public Size Size { get; }

        public IEnumerable<ParallaxLayoutLayer> Layers { get; }

        public IReadOnlyList<ContainerNode> ItemContainers { get; } 
    }
}
