/*
 * Base for slot components that show the higher max bet tooltip once a subclass-defined set of
 * game events has occurred. The subclass maps incoming events to condition flags, which accumulate
 * in a bit set. After each new flag, the controller checks that every required flag is present and
 * that the tracker reports the feature enabled. If both hold, it clears the flags, tells the
 * tracker the tooltip starts, awaits the subclass's CreateAndShow and then reports completion. The
 * factories and navigator it exposes satisfy the presenter's type constraints, so the presenter
 * can build and place the tooltip through this component.
 */
using System;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using Core.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Attributes;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public abstract class HmbPriorityController : SlotComponentBase, ICommandFactoryAware, IOverlayFactoryAware,
        IUIFactoryAware, INavigatorAware, IResourceTracker, IRemoteAssetsHandlerAware
    {
        #region Fields

        private readonly CommandFactory _commandFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly UIFactory _uiFactory;

        private readonly Navigator _navigator;
        private readonly IRemoteAssetsHandler _assetsHandler;

        /// <summary>
        /// May be null; ResourceAvailable then reports false and the presenter falls back to
        /// requesting the assets.
        /// </summary>
        private readonly HmbResourceComponent _hmbResourceTracker;
        protected readonly IHmbTracker _hmbTracker;

        protected HmbToolTipPresenter<HmbPriorityController> Presenter;
        protected abstract Task CreateAndShow();
        protected Conditions _conditions;

        #endregion

        #region Properties

        protected HmbPriorityController(UIFactory uiFactory, CommandFactory commandFactory,
            IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, Navigator navigator,
            IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker)
        {
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _assetsHandler = assetsHandler;
            _navigator = navigator;

            _hmbTracker = hmbTracker;
            _hmbResourceTracker = hmbResourceTracker;

            // Starts with no flags, so no show can happen before any event has been mapped to a
            // condition.
            DropConditions();
        }

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        public IOverlayFactory OverlayFactory
        {
            get { return _loadingOverlayFactory; }
        }

        public IUIFactory UIFactory
        {
            get { return _uiFactory; }
        }

        public Navigator Navigator
        {
            get { return _navigator; }
        }

        public IRemoteAssetsHandler RemoteAssetsHandler
        {
            get { return _assetsHandler; }
        }

        public bool ResourceAvailable
        {
            get { return _hmbResourceTracker != null && _hmbResourceTracker.AssetsAvailable; }
        }

        #endregion Properties

        #region Methods

        #region SlotComponentBase

        /// <summary>
        /// Subscriptions follow the start and stop lifecycle. The base Subscribe and Unsubscribe do
        /// nothing, leaving them to subclasses.
        /// </summary>
        protected override void OnStart()
        {
            Subscribe();
        }

        protected override void OnStop()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Disposing the presenter also detaches its hide triggers, removes the tooltip and
        /// completes its pending task.
        /// </summary>
        protected override void OnDispose()
        {
            if (Presenter != null)
            {
                Presenter.Dispose();
                Presenter = null;
            }
        }

        #endregion SlotComponentBase

        /// <summary>
        /// BeforeShowStart runs before the await, so the flags are cleared and the tracker is in
        /// progress while the tooltip loads and is shown. AfterShowComplete runs only after
        /// CreateAndShow's task finishes.
        /// </summary>
        protected async Task ActionShow()
        {
            if (CheckConditions())
            {
                BeforeShowStart();
                await CreateAndShow();
                AfterShowComplete();
            }
        }

        protected HmbToolTipPresenter<HmbPriorityController> CreatePresenter(int time)
        {
            return new HmbToolTipPresenter<HmbPriorityController>(this, time);
        }

        #region Hmb conditions

        /// <summary>
        /// Every required bit must be set. With StartGame and SpinEnd required (2 | 8 = 10) and
        /// only StartGame seen, 2 &amp; 10 = 2, which is not 10, so nothing is shown; after SpinEnd
        /// the flags are 10 and the check passes. When the feature is off the flags are cleared
        /// first, so the check fails unless no bits are required.
        /// </summary>
        protected virtual bool CheckConditions()
        {
            DropConditionsIfFeatureDisabled();

            var requiredCondition = GetRequiredCondition();
            return (_conditions & requiredCondition) == requiredCondition;
        }

        protected virtual void Subscribe()
        {
        }

        protected virtual void Unsubscribe()
        {
        }

        protected virtual void BeforeShowStart()
        {
            DropConditions();
            _hmbTracker.ShowToolTipStart();
        }

        protected virtual void AfterShowComplete()
        {
            _hmbTracker.ShowToolTipComplete();
        }

        /// <summary>
        /// By default only Skip is required, and the base event mapping never sets any flag, so a
        /// subclass must override CheckEventResult for anything to show.
        /// </summary>
        protected virtual Conditions GetRequiredCondition()
        {
            return Conditions.Skip;
        }

        protected virtual Conditions CheckEventResult(IEvent e)
        {
            return Conditions.Empty;
        }

        /// <summary>
        /// Flags are merged with OR, so a repeated event adds nothing new but still triggers
        /// another check. The return value reports whether the event mapped to a flag.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var conditionToUpdate = CheckEventResult(e);
            if (conditionToUpdate != Conditions.Empty)
            {
                _conditions |= conditionToUpdate;
                OnActionShow();
            }

            return conditionToUpdate != Conditions.Empty;
        }

        /// <summary>
        /// Starts the show without awaiting it, so HandleEvent can return at once.
        /// </summary>
        protected async void OnActionShow()
        {
            await ActionShow();
        }

        protected void DropConditions()
        {
            _conditions = Conditions.Empty;
        }

        protected void DropConditionsIfFeatureDisabled()
        {
            if (!_hmbTracker.IsHmbEnabled)
            {
                DropConditions();
            }
        }

        #endregion Hmb conditions

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Single-bit values, so several conditions can be combined in one value; Empty is zero and
        /// means no condition.
        /// </summary>
        [Flags]
        protected enum Conditions
        {
            Empty = 0,
            Skip = 1 ,
            StartGame = 1 <<  1,
            StartPopupComplete = 1 << 2,
            SpinEnd = 1 << 3,
            FreeSpinEnd = 1 << 4,
            BonusEnd = 1 << 5,
            RespinEnd = 1 << 6,
            CustomPopupEnd = 1 << 7,
        }

        #endregion Nested Types
    }
}
