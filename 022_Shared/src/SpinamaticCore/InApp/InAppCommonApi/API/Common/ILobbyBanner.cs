/*
 * Disposable lobby banner that exposes its scene node; InitBanner sets the banner up from a
 * message and returns a bool for success.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Common {
    public interface ILobbyBanner: IDisposable {
        AbstractNode Node { get; }

        Task<bool> InitBanner(UserMessageModel message, CancellationToken cancellationToken);
    }
}
