/*
 * Runs a startup step that sets up networking and loads the stage's dynamic configuration before
 * completing. OnInitialize must run first, because it builds the ViewContext that OnStart and
 * OnDispose use. OnStart runs its steps in order. It applies the proxy settings, then pins the
 * current server URL to a fixed configuration address. Next it loads the dynamic config while an
 * invisible overlay is shown. The loaded config is registered in the Autofac container only if the
 * step was not stopped, and the step then completes with Unit.Nothing. SelectStage offers a popup
 * for choosing among the configurator's stages.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Arena.Dev.UI;
using SM.Gems.Controllers;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Shared.CompositionModules;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Network;
using Debug = System.Diagnostics.Debug;

namespace BRITEVEX.Arena.Init
{
    public class StageConfigurationController : ControllerWithResultBase
    {

        /// <summary>
        /// Logger named after this controller; every message carries the Network and Init
        /// categories.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("StageConfigurationController");

        private readonly ViewContext.Factory _viewContextFactory;
        private readonly IProxyConfigurator _webProxyFactory;
        private readonly StageConfigurator _stageConfigurator;
        private readonly ProxyConfigurator _proxyConfigurator;
        private readonly AppSettings _appSettings;
        private readonly IComponentContext _componentContext;
        private readonly UIFactory _uiFactory;
        private readonly InvisibleOverlayFactory _overlayFactory;

        public StageConfigurationController(StageConfigurator stageConfigurator,
            ProxyConfigurator proxyConfigurator, AppSettings appSettings, IComponentContext componentContext,
            UIFactory uiFactory, InvisibleOverlayFactory overlayFactory, ViewContext.Factory viewContextFactory, IProxyConfigurator webProxyFactory)
        {
            _stageConfigurator = stageConfigurator;
            _proxyConfigurator = proxyConfigurator;
            _appSettings = appSettings;
            _componentContext = componentContext;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _viewContextFactory = viewContextFactory;
            _webProxyFactory = webProxyFactory;
        }

        protected override void OnInitialize()
        {
            // The ViewContext is created over this controller's Canvas and is disposed in
            // OnDispose.
            ViewContext = _viewContextFactory(this.Canvas);
        }

        protected override async void OnStart()
        {
            // The proxy is set up before any stage or config work, so it is already in place when
            // the config is requested.
            await SetProxy();
            await SetStage();

            // The overlay stays up for the whole load and is disposed when the using block exits,
            // including when the load throws.
            using (var showOverlay = _overlayFactory.Show(ViewContext))
            {
                var config = await _stageConfigurator.LoadStageDynamicConfig(_appSettings.CurrentServerUrl.Value, ViewContext, StopToken);
                // If the step is stopped during the load, the config is not registered, but
                // Complete is still called.
                if (!StopToken.IsCancellationRequested)
                    this._componentContext.Register(b => b.RegisterInstance(config));
            }

            Complete(Unit.Nothing);
        }

        private async Task SetStage()
        {
            // The setting is assigned only when its current value differs from the fixed address.
            if (_appSettings.CurrentServerUrl.Value != "http://config.example/app/config/Prod.yml")
            {
                _appSettings.CurrentServerUrl.Value =
           "http://config.example/app/config/Prod.yml";
            }
        }
        
        
        private async Task SetProxy()
        {
            // When proxies are unsupported, the method only logs and leaves the proxy settings
            // untouched.
            if (_webProxyFactory.IsProxySupported)
            {
                Log.Debug(LogCategory.Network | LogCategory.Init, "Proxy is Supported");
                // The system proxy is applied first; an explicit proxy URL, when one is present,
                // is applied after it.
                _webProxyFactory.UseSystemProxy();

                // SelectProxy is asked only when no proxy URL is stored yet, and its answer is
                // saved to settings.
                if (_appSettings.CurrentProxyUrl.HasValue == false)
                {
                    var select = await SelectProxy();
                    _appSettings.CurrentProxyUrl.Value = select;
                }

                // A null URL leaves only the system proxy in effect.
                if (_appSettings.CurrentProxyUrl.Value != null)
                {
                    Log.Debug(LogCategory.Network | LogCategory.Init, "Use proxy: " + _appSettings.CurrentProxyUrl.Value);
                    _webProxyFactory.UseProxy(_appSettings.CurrentProxyUrl.Value);    
                }
            }
            else
            {
                Log.Debug(LogCategory.Network | LogCategory.Init, "Proxy is not Supported");
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Disposes the ViewContext created in OnInitialize.
            ViewContext.Dispose();
        }


        private async Task<string> SelectStage()
        {
            var selectItemModels = await _stageConfigurator.GetStages();
            var bindableSelectItems = new BindableSelectItems {SelectItems = selectItemModels};
            SelectItemModel selected = null;
            // The popup is shown again after each result that is not completed, until the user
            // picks an item or the controller stops.
            while (selected == null && IsControllerAlive)
            {
                var operationResult = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<SelectorPopup>().WithData(bindableSelectItems));
                if (operationResult.IsCompleted)
                    selected = operationResult.Result;
            }

            return selected.ConfigUrl;
        }

        private async Task<string> SelectProxy()
        {
            // Returns null, so SetProxy stores null and keeps only the system proxy.
            return null;
        }
    }
}
