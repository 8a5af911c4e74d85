/*
 * A model that writes its own parameters into a graphics Effect.
 */
using Evtero.Graphics;

namespace Evtero.Scene
{
    public interface IEffectModel
    {
        void ApplyParams(Effect effect);
    }
}
