/*
 * Disposable part that exposes its canvas and is put in place by Add.
 */
using Evtero.Components;
using System;

namespace SYDENOR.Common.UI.ViewContext
{
    public interface IPartBehavior<out TScene> : IDisposable where TScene: GameComponent
    {
        TScene Canvas { get; }

        void Add();
    }
}
