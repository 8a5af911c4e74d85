using System;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>The dimming layer put under a popup round (MinigameFadeElement in the machines).</summary>
    public interface IFadeElement : IDisposable
    {
        int DrawOrder { get; set; }

        float Fade { get; set; }

        SceneObject SceneElement { get; }
    }
}
