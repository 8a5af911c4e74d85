/*
 * A disposable scene element with adjustable draw order and fade.
 */
using System;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IFadeElement : IDisposable
    {
        int DrawOrder { get; set; }

        float Fade { get; set; }

        SceneObject SceneElement { get; }
    }
}
