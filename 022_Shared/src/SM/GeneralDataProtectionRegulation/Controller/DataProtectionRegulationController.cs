/*
 * UI controller that, once started, shows the GDPR popup through OpenGdprWidgetCommand and then
 * completes with Unit.Nothing. Analytics events bracket the popup. A begin event is logged first.
 * Then either an end event is logged on success, or an error log entry plus an error event are
 * written if the command throws. The initialize, stop and dispose hooks do nothing.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.TotalRewardsSocial;
using XLog;

namespace SM.GeneralDataProtectionRegulation.Controller
{
    public class DataProtectionRegulationController : UIControllerWithResultBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DataProtectionRegulationController));

        private readonly ICommandFactory _commandFactory;
        private readonly IRenvatraAnalytics _analytics;

        public DataProtectionRegulationController(IUIFactory uiFactory, IOverlayFactory overlayFactory,
            ICommandFactory commandFactory, IRenvatraAnalytics analytics)
            : base(uiFactory, overlayFactory)
        {
            _commandFactory = commandFactory;
            _analytics = analytics;
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Declared async void, so the base cannot await start. Complete runs only after
        /// ShowGdprPopup has finished, whether the popup succeeded or its exception was caught.
        /// </summary>
        protected override async void OnStart()
        {
            await ShowGdprPopup();
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private async Task ShowGdprPopup()
        {
            _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event(EventNames.GdprPopupBeginEvent)).Build());
            try
            {
                Log.Info("Showing GDPR popup.");
                await _commandFactory.Get<OpenGdprWidgetCommand>().Execute(this);
                // Reached only if the command's task completed without throwing; otherwise the
                // catch logs the error event instead.
                _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event(EventNames.GdprPopupEndEvent)).Build());
            }
            catch (Exception e)
            {
                Log.Error("Exception occured during showing GDPR popup", e);
                _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event(EventNames.GdprPopupErrorEvent)).Build());
            }
        }
    }
}
