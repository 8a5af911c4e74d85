/*
 * Adapts the shared relogin executor for messaging. It relogs only when the unauthorized error
 * carries the current session id, and it reports the outcome as a ReloginResult instead of
 * throwing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Relogin.API;
using XLog;

namespace BRITEVEX.Arena.Login
{
    public class MessagingReloginExecutor : IMessagingReloginExecutor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("MessagingReloginExecutor");

        private readonly IReloginExecutor _reloginExecutorImplementation;
        private readonly GameSession _gameSession;

        public MessagingReloginExecutor(GameSession gameSession, IReloginExecutor reloginExecutor)
        {
            _gameSession = gameSession;
            _reloginExecutorImplementation = reloginExecutor;
        }

        public async Task<ReloginResult> Relogin(MessagingUnauthorizedException unauthorizedException, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // A different session id means the error came from a session other than the
                // current one, so no relogin runs.
                if (unauthorizedException.SessionId != _gameSession.Session.SessionId)
                {
                    Log.Info("Relogin not needed", null);
                    return ReloginResult.NotNeeded();
                }

                await _reloginExecutorImplementation.Execute("messaging");

                // Checked again after relogin so that a cancellation during the awaited relogin
                // reports Canceled rather than Successful.
                cancellationToken.ThrowIfCancellationRequested();

                Log.Info("Successful relogin", null);

                return ReloginResult.Successful();
            }
            catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
            {
                Log.Warn("Relogin was canceled", null);
                return ReloginResult.Canceled(ex);
            }
            catch (Exception x)
            {
                Log.Error("Relogin failed: " + x.Message, x);
                return ReloginResult.Failed(x);
            }
        }
    }
}
