/*
 * Serializable animation description holding a name, an iteration count, a loop time and a
 * string-keyed map of animation entries of any type.
 */
using System.Collections.Generic;
using JsonFx.Serialization;

namespace Evtero.Scene.Resource
{
    public class Animation
    {
        public string Name { get; set; }
        public uint Iterations { get; set; }
        public float LoopTime { get; set; }

        public Dictionary<string, object> Animations { get; set; }

        public Animation()
        {
            // The constructor creates an empty map, so a fresh instance never has a null
            // Animations.
            Animations = new Dictionary<string, object>();
        }
    }
}
