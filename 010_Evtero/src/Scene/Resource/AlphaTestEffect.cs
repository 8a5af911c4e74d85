/*
 * Plain data holder for alpha-test settings: an on/off flag, a comparison function and an alpha
 * reference value.
 */
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

using Evtero.Graphics;

namespace Evtero.Scene.Resource
{
    public class AlphaTestEffect
    {
        public bool Enable { get; set; }
        public CompareFunction Function { get; set; }
        public float Alpha { get; set; }

        public AlphaTestEffect() { }
    }
}
