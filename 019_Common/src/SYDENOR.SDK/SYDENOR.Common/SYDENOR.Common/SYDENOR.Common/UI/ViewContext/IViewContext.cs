/*
 * Describes a disposable view scope that exposes a token tied to its disposal.
 */
using System;
using System.Threading;

namespace SYDENOR.Common.UI.ViewContext
{
    public interface IViewContext : IDisposable
    {
        CancellationToken DisposeToken { get; }
    }
}
