/*
 * Performs the wand startup step: it asks the service to refresh the user state, then logs when
 * that finishes. The log line records whether the result is the shared empty albums model. The
 * returned task completes after logging, and the logging step is bound to the given token.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Service;
using XLog;

namespace BRITEVEX.ShinyWand.Command
{
    public class ShinyWandInitializationCommand
    {
        private readonly IShinyWandService _shinyWandService;
        private readonly Logger _log = LogManager.Default.GetLogger("ShinyWandInitializationCommand");

        public ShinyWandInitializationCommand(IShinyWandService auctionsService)
        {
            _shinyWandService = auctionsService;
        }

        public Task Execute(CancellationToken token)
        {
            return Observable
                .FromAsync(GetUserState)
                .Then(LogResult, token);
        }

        private Task<ShinyWandUserStateModel> GetUserState()
        {
            return _shinyWandService.RefreshInfo();
        }

        private Task<Unit> LogResult(ShinyWandUserStateModel model)
        {
            // This is a reference comparison, so it is true only when the service returned that
            // exact Empty instance.
            _log.Info($"Initialization finished (isEmptyModel = {model == ShinyWandAlbumsInfoModel.Empty})");
            
            return Task.FromResult(Unit.Nothing);
        }
    }
}
