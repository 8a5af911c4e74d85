using System.Collections.Generic;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    /// <summary>
    /// Parallax layer info struct dto layer child can be container or item
    /// container - layer root
    /// item - child layer element asset reference
    /// </summary>
    public class ParallaxLayerDataDto
    {
        // n - name
        public string n;
        // an - asset name, applicable only for items
        public string an;
        // o - opacity, applicable only for items
        public float o;
        // r -rectangle of layer container or item
        public RectangleDto r;
        // c - child collection
        public List<ParallaxLayerDataDto> c;
    }
}
