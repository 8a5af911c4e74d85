/*
 * Disposable source of the current view context that exposes whether it can show, its application
 * state, and an event raised when it changes.
 */
using System;
using SYDENOR.Common.GameState;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.View.Communication
{
    public interface IObservableViewContext:IDisposable
    {
        event Action ViewContextChanged;
        bool CanViewContextShow { get; }
        IViewContext ViewContext { get; }
        ApplicationState ViewContextApplicationState { get; }
    }
}
