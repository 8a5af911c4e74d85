/*
 * Handle a feature uses to hand its view to a canvas presenter and later withdraw it. SetView
 * stores the view once and notifies the presenter. Dispose clears the view, marks the token as
 * disposed and passes the feature id to the presenter. After Dispose, calls to either method do
 * nothing.
 */
using System;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasPresenter.Token
{
    internal class RequestToShowViewToken : IRequestToShowViewToken
    {
        private readonly string _featureId;

        private readonly Action<string> _disposeCallback;
        private readonly Action _setViewCallback;

        private ContainerNode _view;

        public ContainerNode View => _view;

        private bool _isDisposed;

        public static readonly IRequestToShowViewToken Empty = new RequestToShowViewToken(string.Empty, () => { }, (id) => { });

        internal RequestToShowViewToken(string featureId, Action setViewCallback, Action<string> disposeCallback)
        {
            _featureId = featureId;
            _disposeCallback = disposeCallback;
            _setViewCallback = setViewCallback;
        }

        public void SetView(ContainerNode view)
        {
            if (_isDisposed)
            {
                return;
            }

            // Only the first view is kept, and later calls are ignored without notifying the
            // presenter.
            if (_view != null)
            {
                return;
            }

            _view = view;

            _setViewCallback();
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // The view is cleared before the callback runs, so the presenter no longer sees a view
            // for this feature while it picks the next one.
            _view = null;
            _isDisposed = true;

            _disposeCallback(_featureId);
        }
    }
}
