/*
 * Opens the widget popup using the inherited command flow: the portrait check, view lock, loading
 * overlay and retried popup display. The class itself only supplies an empty cancel action and a
 * logger created on first use and named after the class.
 */
using BRITEVEX.Shared.Common;
using XLog;
using BRITEVEX.Analytics;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Trs.API.Contracts.Service;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Navigation;
using System;

namespace BRITEVEX.Shared.TotalRewardsSocial
{
    public class OpenGdprWidgetCommand : OpenWidgetCommandBase
    {
        public OpenGdprWidgetCommand(ITrsService trsService, ExecutionStrategies executionStrategies, InvisibleOverlayFactory loadingOverlayFactory, INavigationStack navigationStack, RenvatraAnalytics analytics, ScreenManager screenManager) : base(trsService, executionStrategies, loadingOverlayFactory, navigationStack, analytics, screenManager)
        {
        }

        /// <summary>
        /// Supplies an empty delegate, so the cancellable the base registers on the navigation
        /// stack runs nothing when triggered.
        /// </summary>
        protected override Action GetActionCancellable() => () => { };

        protected override Logger Log { get { _logger = _logger ?? LogManager.Default.GetLogger(nameof(OpenGdprWidgetCommand)); return _logger; } }
    }
}
