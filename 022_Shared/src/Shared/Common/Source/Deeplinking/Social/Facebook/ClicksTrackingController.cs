/*
 * On first login, asks the social network for a deferred app link. If a link comes back, it is
 * parsed, mapped to external-click deeplink parameters tagged with the Facebook origin and stored
 * as pending deeplink data on the base controller. An empty link, or a failure that the execution
 * strategy treats as recoverable, leaves the pending data untouched.
 */
using SocialNetwork;
using XLog;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Controllers;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Application;
using BRITEVEX.Shared.Models;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.CommonViews.Contracts;
using SocialNetwork.Facebook;
using BRITEVEX.Contracts.Analytics;
using Facebook.Common;
using BRITEVEX.AutofacExtensions.Factories;
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Settings;
using Newtonsoft.Json;

namespace BRITEVEX.Shared.Deeplinking.Social.Facebook
{
    public class HandleFacebookDeeplinkOnFirstLoginController : HandleDeeplinkOnFirstLoginController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("HandleFacebookDeeplinkOnFirstLoginController");

        private readonly ISocialNetwork _socialNetwork;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly ParamsMapperBase _paramsMapper;
        private readonly IExecutionStrategies _executionStrategies;

        public HandleFacebookDeeplinkOnFirstLoginController(
            IAppSettings settings,
            ISocialNetwork socialNetwork,
            DeeplinkingService deeplinkingService,
            ParamsMapperBase paramsMapper,
            IExecutionStrategies executionStrategies)
            : base(settings)
        {
            _socialNetwork = socialNetwork;
            _deeplinkingService = deeplinkingService;
            _paramsMapper = paramsMapper;
            _executionStrategies = executionStrategies;
        }

        /// <summary>
        /// Runs the call through the execution strategy with string.Empty as the fallback, so a
        /// recoverable failure looks the same as having no deferred link.
        /// </summary>
        private Task<string> SafeExecute(Func<Task<string>> func)
        {
            return _executionStrategies.ReturnOnRecoverableException(func, string.Empty);
        }

        protected override async Task ProcessDeferredDeepLink()
        {
            var fbDeeplink = await SafeExecute(_socialNetwork.GetDeferredAppLinkAsync);
            Log.Info(()=> "Facebook deeplink " + fbDeeplink);

            // Null-or-empty covers both the strategy's fallback and an absent deferred link; in
            // either case PendingDeeplinkData keeps its previous value.
            if (String.IsNullOrEmpty(fbDeeplink))
            {
                return;
            }

            var deeplinkParams = _deeplinkingService.ParseDeeplink(fbDeeplink);

            // Adds a tracking entry whose key CreateTrackingKey builds from FacebookOrigin and
            // whose value is FacebookOrigin itself, marking these parameters as coming from
            // Facebook.
            var rawParams = _paramsMapper
                .Map(DeeplinkTargetType.ExternalClick, deeplinkParams, fbDeeplink)
                .ExtendWith(
                ISocialNetworkExtensions.FacebookOrigin.CreateTrackingKey(),
                ISocialNetworkExtensions.FacebookOrigin);
            Log.Info(() => $"TrackingParams:" + ";" + JsonConvert.SerializeObject(rawParams));
            PendingDeeplinkData = rawParams;
        }
    }
}
