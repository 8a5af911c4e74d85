using System;
using Evtero.Ext;

namespace Seahawk.SDK.Extensions.Systems
{
    /// <summary>
    /// The Seahawk SDK's disposal helper, as StubCompositeTotalBetComponent takes it from this namespace: the same as
    /// Evtero.Ext's (a subscription not made yet is left alone).
    /// </summary>
    public static class DisposableExtensions
    {
        public static void DisposeIfNotNull(this IDisposable disposable)
        {
            TypeExtensions.DisposeIfNotNull(disposable);
        }
    }
}
