/*
 * Base flow for ShinyWand popup controllers that end with a ShinyWandResult. OnStart chains
 * several steps: prepare data, wait for tagged remote assets, create the presenter with its view,
 * set data, show the view in the controller's ViewContext, then post-process the result.
 * Subclasses adjust the flow through the virtual hooks PrepareData, AssetsTag,
 * CreatePopupPresenter, TrySetData/SetPopupData, ShowingBehaviour and Process. Each guarded step
 * has a fallback value (false, a default presenter, an empty OperationResult) that stands in for
 * it. Complete is called with whatever the chain yields.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;
using BRITEVEX.ShinyWand.View;
using StopwatchHelper = SYDENOR.Common.Utils.StopwatchHelper;

namespace BRITEVEX.ShinyWand.Controller
{
    public abstract class ShinyWandPopupControllerBase<TPresenter, TPopup, TPopupInterface> : ControllerWithResultBase<ShinyWandResult>
        where TPresenter : PresenterBase<TPopupInterface> where TPopup : PopupV3<ShinyWandResult>, TPopupInterface where TPopupInterface : class, IPresenterView
    {
        /// <summary>
        /// Named per closed type, for example "ShinyWandPopupControllerBase&lt;FooPresenter,
        /// FooPopup&gt;", because nameof on the generic type drops its type arguments.
        /// </summary>
        protected readonly Logger Log;

        protected readonly IPresenterFactory PresenterFactory;
        protected readonly IRemoteAssetsHandler AssetsHandler;
        
        /// <summary>
        /// Assigned by PopupCreated once creation finishes; null before that, which IsPopupCreated
        /// and OnDispose account for.
        /// </summary>
        protected TPresenter Presenter;

        /// <summary>
        /// Profiling scope opened at the start of OnStart and disposed in ReadyToShow.
        /// </summary>
        private IDisposable _watcher;

        protected ShinyWandPopupControllerBase(IPresenterFactory presenterFactory, IRemoteAssetsHandler assetsHandler)
        {
            PresenterFactory = presenterFactory;
            AssetsHandler = assetsHandler;
        
            Log = LogManager.Default.GetLogger($"{nameof(ShinyWandPopupControllerBase<TPresenter, TPopup, TPopupInterface>)}<{typeof(TPresenter).Name}, {typeof(TPopup).Name}>");
        }

        protected bool IsPopupCreated => Presenter != null && Presenter.View != null;

        /// <summary>
        /// An empty tag means the popup needs no remote assets and RequestAssets succeeds at once.
        /// </summary>
        protected virtual string AssetsTag => string.Empty;
        protected virtual IShowingBehavior<AbstractNode> ShowingBehaviour => ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior();

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            _watcher = StopwatchHelper.Profile($"Show view {typeof(TPopup).Name}", s => Log.Info(s));
            
            // Started before the chain, so asset loading overlaps PrepareData instead of waiting
            // for it.
            var assetsTask = RequestAssets();
            var result = await Observable
                .FromAsync(PrepareData).ThenIfTrue(() => assetsTask, false, StopToken)
                .ThenIf(WereAssetsLoaded, CreatePopupPresenter, default(TPresenter), StopToken)
                .ThenIf(PopupCreated, TrySetData, false, StopToken)
                .ThenIf(ReadyToShow, ShowPopup, new OperationResult<ShinyWandResult>(), StopToken)
                .Then(ProcessPopupResult, StopToken);
            // Reached on failure paths too; a popup that was never shown or not completed yields
            // default(ShinyWandResult) passed through Process.
            Complete(result);
        }
        
        
        protected virtual Task<bool> PrepareData()
        {
            return Task.FromResult(true);
        }

        private Task<bool> RequestAssets()
        {
            if (string.IsNullOrEmpty(AssetsTag))
            {
                return Task.FromResult(true);
            }
            return AssetsHandler.RequestAndWait(AssetsTag, StopToken);
        }
        
        /// <summary>
        /// Passes its input through unchanged; it only adds an error log when the flag is false.
        /// </summary>
        private bool WereAssetsLoaded(bool isAssetsLoaded)
        {
            if (!isAssetsLoaded)
            {
                Log.Error($"Assets for popup failed to load or load process has not been started because of previous step failure");
            }
            return isAssetsLoaded;
        }
        
        protected virtual Task<TPresenter> CreatePopupPresenter()
        {
            return PresenterFactory.CreateWithViewAsync<TPresenter, TPopup>(StopToken, true);
        }
        
        /// <summary>
        /// Stores the presenter even when its View is null, so OnDispose can still reach its
        /// ViewContainer.
        /// </summary>
        private bool PopupCreated(TPresenter presenter)
        {
            Presenter = presenter;
            return IsPopupCreated;
        }

        protected virtual Task<bool> TrySetData()
        {
            SetPopupData();
            return Task.FromResult(true);
        }

        protected virtual void SetPopupData()
        {
        }
        
        /// <summary>
        /// Ends the profiling scope here, so the logged time covers preparation, assets, creation
        /// and data setting but not how long the popup stays open.
        /// </summary>
        private bool ReadyToShow(bool isDataSet)
        {
            _watcher.DisposeIfNotNull();
            return isDataSet && IsPopupCreated;
        }

        private Task<OperationResult<ShinyWandResult>> ShowPopup()
        {
            // The cast is needed because Presenter.View is typed as TPopupInterface, and the
            // TPopup constraint makes the concrete view a PopupV3<ShinyWandResult>.
            return ViewContext.Show<ShinyWandResult, AbstractNode>((TPopup)Presenter.View, StopToken, ShowingBehaviour);
        }

        private Task<ShinyWandResult> ProcessPopupResult(OperationResult<ShinyWandResult> result)
        {
            // A result that is not completed is mapped to default(ShinyWandResult) before Process
            // sees it.
            var popupResult = result.IsCompleted ? result.Result : default(ShinyWandResult);
            return Process(popupResult);
        }

        protected virtual Task<ShinyWandResult> Process(ShinyWandResult result)
        {
            return Task.FromResult(result);
        } 

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Disposes the view container only if a presenter was created; otherwise nothing
            // happens.
            Presenter?.ViewContainer.DisposeIfNotNull();
        }
    }
}
