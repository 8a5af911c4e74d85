/*
 * Base for popups that report an OperationResult through the Close event. Every close path goes
 * through one delegate field. The constructor replaces the initial no-op with a handler that
 * cancels the close token, and subscribers are combined onto that handler, so on each close
 * CloseToken is cancelled first and the subscribers run after it. The close button, the back
 * button and Cancel send a cancelled result, while DoClose sends a completed one.
 */
using System;
using System.Threading;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace SYDENOR.Common.UI
{
    public class Popup<T> : UIControl, ICancallable
    {
        private readonly CancellationTokenSource _closeTokenSource = new CancellationTokenSource();
        private Action<OperationResult<T>> _close = result => { };

        protected CancellationToken CloseToken
        {
            get { return _closeTokenSource.Token; }
        }

        protected Popup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _close = result => _closeTokenSource.Cancel();
        }

        protected void HandleCloseButton(Button button)
        {
            button.Clicked += () =>
            {
                _close(new OperationResult<T>());
            };
        }

        protected virtual void OnBackButton()
        {
            _close(new OperationResult<T>());
        }

        public event Action<OperationResult<T>> Close
        {
            add
            {
                Action<OperationResult<T>> originalValue, newValue;
                // Lock-free update: the combined delegate is stored only if no other thread
                // replaced the field since it was read; otherwise the loop retries with the new
                // value.
                do
                {
                    originalValue = _close;
                    newValue = (Action<OperationResult<T>>) Delegate.Combine(originalValue, value);
                } while (Interlocked.CompareExchange(ref _close, newValue, originalValue) != originalValue);
            }
            remove
            {
                Action<OperationResult<T>> originalValue, newValue;
                do
                {
                    originalValue = _close;
                    newValue = (Action<OperationResult<T>>) Delegate.Remove(originalValue, value);
                } while (Interlocked.CompareExchange(ref _close, newValue, originalValue) != originalValue);
            }
        }

        public void DoClose(T result)
        {
            _close(new OperationResult<T>(result));
        }

        public void Cancel()
        {
            // Goes through the virtual OnBackButton, so an override changes both back-button and
            // Cancel behaviour.
            OnBackButton();
        }

        public virtual void OnShow()
        {
            
        }
    }
}
