/*
 * Watches a WidgetNode's StateChanged event and splits it into separate checked and hover events,
 * each raised only when its value differs from the cached one. Initial values are read in the
 * constructor, so nothing fires for the starting state. Dispose detaches the handler from the
 * node.
 */
namespace BRITEVEX.CommonViews.Items
{
    using System;
    using Evtero.Events;
    using Evtero.Scene.V3.Widgets;

    public class WidgetStateEvents : IDisposable
    {
        private bool _checked;
        private bool _hovered;
        public event Action<bool> OnCheckedChanged;
        public event Action<bool> OnHoverChanged;
        private readonly WidgetNode _node;

        public WidgetStateEvents(WidgetNode node)
        {
            _node = node;
            _checked = node.Checked;
            _hovered = node.Hover;
            _node.StateChanged += OnStateChanged;
        }

        /// <summary>
        /// The states argument is ignored. Both flags are reread from the node, and each setter
        /// decides whether to raise its event, so one state change can raise both, one or neither.
        /// </summary>
        private void OnStateChanged(int states)
        {
            Checked = _node.Checked;
            Hover = _node.Hover;
        }

        public bool Checked
        {
            get { return _checked; }
            private set
            {
                if (value != _checked)
                {
                    _checked = value;
                    OnCheckedChanged?.Invoke(value);
                }
            }
        }

        public bool Hover
        {
            get { return _hovered; }
            private set
            {
                if (value != _hovered)
                {
                    _hovered = value;
                    OnHoverChanged?.Invoke(value);
                }
            }
        }

        public void Dispose()
        {
            _node.StateChanged -= OnStateChanged;
        }
    }
}
