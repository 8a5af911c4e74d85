/*
 * Shows a choose-your-promo poll for an in-app message and turns the poll outcome into an in-app
 * popup result. SetData must be called before start, because OnStart reads the message and
 * background stream stored there. On start, the controller logs an impression. It then builds poll
 * parameters from the message and runs the "ChoosePromoShow" command through the proxy. The
 * returned ChoosePromoResult is looked up in a fixed map, and the controller completes with the
 * mapped result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Events;
using BRITEVEX.ChoosePromo.API;
using SM.HeroGameCore.Api;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Factory;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.Services;
using BRITEVEX.InApp.API.View;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.Services.GameDataProvider;
using BRITEVEX.Shared.UserMessages;
using XLog;

namespace BRITEVEX.Shared.InApp
{
    public class ChooseYourPromoInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly ChoosePromoShowCommandsProxy _choosePromoCommandsProxy;

        private UserMessageModel _inApp;
        private Stream _stream;

        /// <summary>
        /// Both Voted and DefaultChoice map to ExecuteAction. A ChoosePromoResult that is not a key
        /// here leaves the lookup at its default, and OnStart then completes with Close.
        /// </summary>
        private readonly Dictionary<ChoosePromoResult ,InAppPopupResult> _resultMap = new Dictionary<ChoosePromoResult, InAppPopupResult>
        {
            {ChoosePromoResult.Closed, InAppPopupResult.Close},
            {ChoosePromoResult.Voted, InAppPopupResult.ExecuteAction},
            {ChoosePromoResult.DefaultChoice, InAppPopupResult.ExecuteAction},
            {ChoosePromoResult.WasNotShown,InAppPopupResult.Fail}
        };

        public ChooseYourPromoInAppController(RenvatraAnalytics analytics, SYDENOR.Common.View.UIFactory uiFactory, IOverlayFactory overlayFactory, ModulesOrchestrator modulesOrchestrator, ChoosePromoShowCommandsProxy choosePromoCommandsProxy) : base(uiFactory, overlayFactory)
        {
            _analytics = analytics;
            _modulesOrchestrator = modulesOrchestrator;
            _choosePromoCommandsProxy = choosePromoCommandsProxy;
        }
        
        public void SetData(UserMessageModel inApp, Stream stream)
        {
            _inApp = inApp;
            _stream = stream;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // The impression is logged before the poll is shown, so it is recorded whatever the
            // poll's outcome turns out to be.
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inApp)).ApplyFunnel("transaction").Build());

            // Messages flagged IsFromInapp report an Inapp trigger, and all others report InGame.
            var trigger = _inApp.IsFromInapp ? ChoosePromoSourceTrigger.Inapp : ChoosePromoSourceTrigger.InGame;

            var parameters = new ChoosePromoParams
            {
                PollId = _inApp.Data.PollId,
                SourceTrigger = trigger,
                SourceType = ChoosePromoSourceType.InApp,
                SourceId = _inApp.Id,
                BackgroundStream = _stream,
            };
            
            var context = new ChoosePromoContext(ViewContext, Canvas, parameters, StopToken, true);

            // The awaited value is cast straight to ChoosePromoResult, so the command must answer
            // with that enum.
            var result = (ChoosePromoResult)await _choosePromoCommandsProxy.Execute("ChoosePromo", "ChoosePromoShow", context);

            // The controller can be stopped while the command runs, and returning here keeps
            // Complete from being called on a dead controller.
            if (!IsControllerAlive)
            {
                return;
            }

            // When the key is missing, TryGetValue sets inAppResult to its default (null), which
            // the ?? below replaces with Close.
            _resultMap.TryGetValue(result, out var inAppResult);
            
            Complete(inAppResult ?? InAppPopupResult.Close);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
