/*
 * Controller contract: controllers form a tree through Parent, AddController and RemoveController,
 * pass through Initialize, Start and Stop, and carry a dependency scope, a stop token and a view
 * context. Events either bubble, returning nothing, or dive, returning a bool.
 */
using System;
using System.Threading;
using Autofac;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.Controllers.Infra
{
    public interface IControllerBase : IDisposable
    {
        ControllerState State { get; }

        IControllerBase Parent { get; set; }

        ILifetimeScope Scope { get; set; }

        PropertyHolder PropertyHolder { get; }

        CancellationToken StopToken { get; }

        IViewContext ViewContext { get; }

        void Initialize();

        void Start();

        void Stop();

        void AddController(IControllerBase controller);

        void RemoveController(IControllerBase controller);

        void DispatchBubblingEvent(IEvent e);

        bool DispatchDivingEvent(IEvent e);
    }
}
