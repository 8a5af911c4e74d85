/*
 * Disposable overlay with show and hide calls.
 */
using System;

namespace SYDENOR.Common.View
{
    public interface IOverlay : IDisposable
    {
        void ShowOverlay();
        void HideOverlay();
    }
}
