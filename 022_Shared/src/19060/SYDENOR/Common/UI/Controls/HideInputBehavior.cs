/*
 * Hides the soft keyboard when a touch is released outside a text-edit node. The constructor
 * builds a filter whose predicate hit-tests each release location against the node, and adds that
 * filter to the node's event filters. Dispose removes the same filter instance, so the keyboard
 * stops being hidden only after Dispose runs.
 */
namespace SYDENOR.Common.UI.Controls
{
    using System;
    using Evtero;
    using Evtero.Events;
    using Evtero.Events.Filters;
    using Evtero.Input;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;

    public class HideInputBehavior : IDisposable
    {
        private readonly AbstractTextEditNode _textEdit;
        private readonly InputTouchFilter _filter;

        public HideInputBehavior(ISoftInput softInput, AbstractTextEditNode textEdit)
        {
            _textEdit = textEdit;
            // The lambda captures the node, so the hit test runs against the node at the moment
            // each up event arrives. For example, a release inside the node makes the predicate
            // false and the keyboard stays up.
            _filter = new InputTouchFilter(softInput, upEvent => !textEdit.IsInPoint(upEvent.UpTouch.Location));
            _textEdit.EventFilters.Add(_filter);
        }

        public void Dispose() { _textEdit.EventFilters.Remove(_filter); }

        private sealed class InputTouchFilter : AbstractEventFilter
        {
            private readonly ISoftInput _softInput;
            private readonly Func<UpEvent, bool> _predicate;

            public InputTouchFilter(ISoftInput softInput, Func<UpEvent, bool> predicate)
            {
                _softInput = softInput;
                _predicate = predicate;
            }

            public override bool FilterEvent(IEventListener listener, Event e)
            {
                // Events other than UpEvent become null here and are skipped without calling the
                // predicate.
                var upEvent = e as UpEvent;
                if (upEvent != null && _predicate(upEvent))
                {
                    _softInput.Hide();
                }

                // The result is false in every case, including after the keyboard has been hidden.
                return false;
            }
        }
    }
}
