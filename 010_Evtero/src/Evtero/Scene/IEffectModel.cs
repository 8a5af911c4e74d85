using Evtero.Graphics;

namespace Evtero.Scene
{
    /// <summary>A model that sets its parameters on the effect the object is drawn with.</summary>
    public interface IEffectModel
    {
        void ApplyParams(Effect effect);
    }
}
