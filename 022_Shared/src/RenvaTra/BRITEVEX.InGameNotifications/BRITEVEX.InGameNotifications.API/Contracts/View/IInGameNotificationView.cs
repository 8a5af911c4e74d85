/*
 * Disposable notification view on a scene node; its Show task completes with an
 * InGameNotificationResult.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.InGameNotifications.API.Contracts.View
{
    public interface IInGameNotificationView : IDisposable
    {
        AbstractNode Node { get; }

        Task<InGameNotificationResult> Show();
    }
}
