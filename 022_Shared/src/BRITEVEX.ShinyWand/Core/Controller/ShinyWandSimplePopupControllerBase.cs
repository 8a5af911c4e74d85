/*
 * Base popup controller that loads assets, creates a popup through the UI factory, shows it in the
 * controller's view context and completes with a ShinyWandResult. OnStart chains these steps; when
 * assets fail to load, the chain continues with a null popup, and a null popup continues with an
 * empty show result, so Complete is still reached with the default result. Subclasses change the
 * tag, showing behavior, popup creation or the Process step.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.View;
using XLog;

namespace BRITEVEX.ShinyWand.Controller
{
    public abstract class ShinyWandSimplePopupControllerBase<TPopup> : ControllerWithResultBase<ShinyWandResult> where TPopup : PopupV3<ShinyWandResult>
    {
        protected readonly Logger Log;
        private readonly IUIFactory _uiFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;
        protected TPopup Popup;

        protected ShinyWandSimplePopupControllerBase(IUIFactory uiFactory, IRemoteAssetsHandler assetsHandler)
        {
            _uiFactory = uiFactory;
            _assetsHandler = assetsHandler;
            // The logger name carries the popup type, e.g.
            // "ShinyWandSimplePopupControllerBase<ShinyWandErrorPopup>".
            Log = LogManager.Default.GetLogger("ShinyWandSimplePopupControllerBase<" + typeof(TPopup).Name + ">");
        }

        protected bool IsPopupCreated
        {
            get { return Popup != null; }
        }

        protected virtual string AssetsTag
        {
            // An empty tag skips asset loading entirely.
            get { return string.Empty; }
        }

        protected virtual IShowingBehavior<Evtero.Scene.V3.AbstractNode> ShowingBehaviour
        {
            // Default behavior from ShowingBehaviors: SnapshotBackShowingBehavior.
            get { return ShowingBehaviors<Evtero.Scene.V3.AbstractNode>.SnapshotBackShowingBehavior(); }
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// As async void it cannot be awaited; callers get the outcome through Complete.
        /// </summary>
        protected override async void OnStart()
        {
            // Each ThenIf passes the previous value to its check; on false it continues with the
            // given fallback value instead of running the step.
            var result = await Observable.FromAsync(RequestAssets)
                .ThenIf(WereAssetsLoaded, CreatePopup, default(TPopup), StopToken)
                .ThenIf(PopupCreated, ShowPopup, new OperationResult<ShinyWandResult>(), StopToken)
                .Then(ProcessPopupResult, StopToken);
            Complete(result);
        }

        private Task<bool> RequestAssets()
        {
            // Resolves to true at once when no tag is set, without touching the handler.
            return string.IsNullOrEmpty(AssetsTag) ? Task.FromResult(true) : _assetsHandler.RequestAndWait(AssetsTag, StopToken);
        }

        private bool WereAssetsLoaded(bool isAssetsLoaded)
        {
            // Also logs when the request step itself yields false.
            if (!isAssetsLoaded) Log.Error("Assets for popup failed to load or load process has not been started because of previous step failure");
            return isAssetsLoaded;
        }

        protected virtual Task<TPopup> CreatePopup()
        {
            return _uiFactory.CreateAndInitializeAsync<TPopup>(StopToken);
        }

        private bool PopupCreated(TPopup popup)
        {
            // Stored even when null, so IsPopupCreated reports false and the chain takes its
            // fallback.
            Popup = popup;
            return IsPopupCreated;
        }

        private Task<OperationResult<ShinyWandResult>> ShowPopup()
        {
            return ViewContext.Show(Popup, StopToken, ShowingBehaviour);
        }

        private Task<ShinyWandResult> ProcessPopupResult(OperationResult<ShinyWandResult> result)
        {
            // A show result that did not complete yields default(ShinyWandResult), and Process
            // still runs with it.
            var shinyWandResult = result.IsCompleted ? result.Result : default(ShinyWandResult);
            return Process(shinyWandResult);
        }

        /// <summary>
        /// Hook for subclass work after the popup closes; the default returns the result unchanged.
        /// </summary>
        protected virtual Task<ShinyWandResult> Process(ShinyWandResult result)
        {
            return Task.FromResult(result);
        }
        
        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Covers controllers whose popup was never created.
            Popup.DisposeIfNotNull();
        }
    }
}
