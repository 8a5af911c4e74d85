/*
 * Disposable request token that receives the container node to show.
 */
using System;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasPresenter.Token
{
    public interface IRequestToShowViewToken:IDisposable
    {
        void SetView(ContainerNode view);
    }
}
