/*
 * Handles the OpenContactSupport command from the event bus: it may upload recent logs to get a
 * log id, then opens the configured support link in the browser. The binder at the end of the file
 * registers the command name under ServicePopups, so this class is built for that command.
 * ProcessCommand passes the view context to OpenSupport, which uses it only to host an overlay
 * while the upload runs.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.Shared.Dev.Logging;
using SYDENOR.Common.Env;
using SYDENOR.Common.UI;
using DynamicConfig;
using BRITEVEX.Arena.Arena.About.Provider;
using SM.Segmentation.API;
using BRITEVEX.EventBusExtensions.Commands;
using System.Collections.Generic;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Arena.Commands
{
    public class OpenContactSupportCommand : EventBusCommand<IViewContext>
    {
        private readonly LogSettings _logSettings;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraLogSender _logSender;
        private readonly IBrowser _browser;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IFeatureProvider _featureProvider;
        private readonly IUrlParametersProvider _urlParametersProvider;

        public OpenContactSupportCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            IOverlayFactory overlayFactory,
            LogSettings logSettings,
            RenvatraLogSender logSender,
            IBrowser browser,
            IDynamicConfig dynamicConfig,
            IFeatureProvider featureProvider,
            IUrlParametersProvider urlParametersProvider) : base(responseWithTopic, busService)
        {
            _logSettings = logSettings;
            _logSender = logSender;
            _browser = browser;
            _dynamicConfig = dynamicConfig;
            _featureProvider = featureProvider;
            _urlParametersProvider = urlParametersProvider;
            _overlayFactory = overlayFactory;
        }

        protected override async Task ProcessCommand(IViewContext viewContext)
        {
            await OpenSupport(viewContext);
        }

        private async Task OpenSupport(IViewContext viewContext)
        {
            string logId = null;
            // Logs are sent only when both the local setting and the segment feature flag allow
            // it. Otherwise logId stays null and the link opens without a log id.
            if (_logSettings.SendLogIdToSupport && _featureProvider.IsSegmentIdEnabled(GameFeature.SendLogIdToSupport))
            {
                // The overlay stays up for the whole upload, and the using block disposes it once
                // SendLastLogs finishes. If SendLastLogs throws, the overlay is still disposed,
                // the exception leaves OpenSupport and no link is opened.
                using (_overlayFactory.Show(viewContext))
                {
                    logId = await _logSender.SendLastLogs(_logSettings.SendLogIdToSupportTimeout);
                }
            }

            var supportLink = _dynamicConfig.Get<string>("stage_data:customer_support");

            Dictionary<string, string> additionalParams = null;
            // A null, empty or whitespace log id leaves additionalParams null. A log id such as
            // abc becomes a one-entry dictionary that maps log_id to abc.
            if (!string.IsNullOrWhiteSpace(logId))
            {
                additionalParams = new Dictionary<string, string> { { "log_id", logId } };
            }

            var url = _urlParametersProvider.ProvideUrl(supportLink, additionalParams);
            _browser.BrowseUri(url);
        }
    }

    public class OpenContactSupportCommandBinder : GenericCommandBinder
    {
        public OpenContactSupportCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "ServicePopups")
        {
            Bind("OpenContactSupport").To<OpenContactSupportCommand>().Build();
        }
    }
}
