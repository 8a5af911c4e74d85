/*
 * First-launch handler that performs no deferred deeplink work. It logs a debug message and
 * returns a completed task, so the base controller finishes at once.
 */
using System.Threading.Tasks;
using DynamicConfig;
using Evtero;
using Evtero.Ext;
using BRITEVEX.AutofacExtensions;
using Core.Utils;
using Ng.POST.VK;
using Nito.AsyncEx;
using Psf.Actions;
using XLog;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.Deeplinking.Social
{
    public class SkipHandlingDeeplinkOnFirstLoginController : HandleDeeplinkOnFirstLoginController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SkipHandlingDeeplinkOnFirstLoginController");
        public SkipHandlingDeeplinkOnFirstLoginController(IAppSettings settings) : base(settings)
        {
        }

        /// <summary>
        /// A completed task lets the awaiting start step continue straight to Complete.
        /// </summary>
        protected override Task ProcessDeferredDeepLink()
        {
            Log.Debug(LogCategory.Feature,
                $"Skip processing deferred app deeplinks, because current social networks do not support this feature.");

            return TaskUtils.CompletedTask;
        }
    }
}
