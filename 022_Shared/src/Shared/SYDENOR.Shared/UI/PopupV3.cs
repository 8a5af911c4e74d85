/*
 * Base for modal popups that report a typed result. DoOpen runs OnShow, then raises Opened. Every
 * close path cancels CloseToken before raising Closed with an OperationResult, so work tied to the
 * token is told to stop first. Close buttons and behavior hooks register their unsubscription with
 * AddOwnership. The popup also takes part in the scene behavior processor, which sets up and
 * attaches TrackLandscapeBehavior.
 */
using System;
using System.Threading;
using Core;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using XLog;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI.Behaviors;

namespace SYDENOR.Common.UI
{
    public class PopupV3<T> : UIControlV3, IContentViewWithResult<T, AbstractNode>, ICancellable, ISceneBehaviorTarget<TrackLandscapeBehavior>, ISceneBehaviorSetup<TrackLandscapeBehavior>
    {
        /// <summary>
        /// Cancelled when the popup closes; after Dispose the source is gone, and later closes only
        /// raise Closed.
        /// </summary>
        protected CancellationToken CloseToken { get; }
        private CancellationTokenSource _closeTokenSource;

        public AbstractNode Content => this;
        public event Action Opened;
        public event Action<OperationResult<T>> Closed;

        public void DoOpen()
        {
            OnShow();
            Opened();
        }

        public void Cancel()
        {
            // External cancellation goes through the overridable OnBackButton, whose default
            // closes with a parameterless OperationResult.
            OnBackButton();
        }

        public virtual void DoClose(T result)
        {
            Close(new OperationResult<T>(result));
        }

        protected PopupV3(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _closeTokenSource = new CancellationTokenSource();

            Opened = () => { };
            Closed = a => { };
            
            Id = GetType().Name;

            CloseToken = _closeTokenSource.Token;
        }

        public virtual void OnShow()
        {
        }

        public void AttachBehavior(TrackLandscapeBehavior behavior)
        {
            // Attaches to the popup itself, unlike UIControlV3's general AttachBehavior, which
            // attaches to the scene root.
            behavior.AttachTo(this);
        }

        public virtual void SetupBehavior(TrackLandscapeBehavior behavior)
        {
            // Activate runs on each Opened; the owned DisposableSource removes it again.
            AddOwnership(new DisposableSource(() => Opened-= behavior.Activate));
            Opened += behavior.Activate;
        }

        protected void HandleCloseButton(ButtonNode button)
        {
            // Each call adds its own handler and its own owned unsubscription for that handler.
            Action onClicked = () => Close(new OperationResult<T>());
            AddOwnership(new DisposableSource(() => button.Clicked -= onClicked));
            button.Clicked += onClicked;
        }
        
        protected void HandleCloseButton(ButtonNode button, T status)
        {
            Action onClicked = () => Close(new OperationResult<T>(status));
            AddOwnership(new DisposableSource(() => button.Clicked -= onClicked));
            button.Clicked += onClicked;
        }

        protected virtual void OnBackButton()
        {
            Close(new OperationResult<T>());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _closeTokenSource?.Dispose();
                _closeTokenSource = null;
            }

            base.Dispose(disposing);
        }

        private void Close(OperationResult<T> result)
        {
            // Null-conditional because Dispose clears the source.
            _closeTokenSource?.Cancel();
            Closed(result);
        }
    }
}
