/*
 * Wraps a free-spin indicator scene in a facade and registers that facade as the environment's
 * secondary free-spin indicator. The facade forwards all properties and the click event to the
 * wrapped indicator. It passes Show and Hide through only while it is active. The active state
 * follows the bottom panel's show and hide events, unless the indicator is static.
 */
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using System;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Contracts.Slots;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class FreespinIndicatorPresenter: IBottomPanelPresenter
    {
        private readonly BottomPanelFreespinIndicatorFacade _freespinIndicator;

        public FreespinIndicatorPresenter(GameEnvironment gameEnvironment, MachinesEventAggregator eventAggregator, IFreespinIndicator freespinIndicator)
        {
            _freespinIndicator = new BottomPanelFreespinIndicatorFacade(new FreeSpinIndicator(freespinIndicator.IndicatorScene), eventAggregator);
            gameEnvironment.SecondaryFreeSpinIndicator = _freespinIndicator;
        }

        public void Dispose()
        {
            // Disposing the presenter only removes the facade's event subscriptions. The wrapped
            // indicator itself is not disposed here.
            _freespinIndicator.Dispose();
        }        
    }

    /// <summary>
    /// Show and Hide calls made while inactive are dropped, not queued. When the panel comes back,
    /// an earlier Show is not replayed.
    /// </summary>
    internal class BottomPanelFreespinIndicatorFacade : IFreeSpinIndicator
    {
        private readonly IFreeSpinIndicator _indicator;
        private readonly MachinesEventAggregator _aggregator;
        /// <summary>
        /// Starts as true, so the indicator works before any panel show or hide event has fired.
        /// </summary>
        private bool _active;

        public event Action PanelClick
        {
            // Handlers are attached straight to the wrapped indicator, so clicks still arrive
            // while the facade is inactive.
            add { _indicator.PanelClick += value; }
            remove { _indicator.PanelClick -= value; }
        }

        public BottomPanelFreespinIndicatorFacade(IFreeSpinIndicator indicator, MachinesEventAggregator aggregator)
        {
            _indicator = indicator;
            _aggregator = aggregator;
            _active = true;
            _aggregator.ShowBottomPanel.Subscribe(Activate);
            _aggregator.HideBottomPanel.Subscribe(Deactivate);
        }

        public AbstractNode Node
        {
            get
            {
                return _indicator.Node;
            }
        }

        public int Count
        {
            get { return _indicator.Count; }
            // Count writes are forwarded even while inactive, unlike Show and Hide.
            set { _indicator.Count = value; }
        }

        public void Show(int value)
        {
            if (_active)
            {
                _indicator.Show(value);
            }
        }

        public void Hide()
        {
            if (_active)
            {
                _indicator.Hide();
            }
        }

        public string CountFormat
        {
            get { return _indicator.CountFormat; }
            set { _indicator.CountFormat = value; }
        }

        public bool IsOrientationIndicator
        {
            get { return _indicator.IsOrientationIndicator; }
            set { _indicator.IsOrientationIndicator = value; }
        }

        public bool Static
        {
            get { return _indicator.Static; }
            set { _indicator.Static = value; }
        }

        /// <summary>
        /// A static indicator ignores panel visibility and keeps whatever active state it has,
        /// which is true unless it was deactivated before becoming static.
        /// </summary>
        private void Activate()
        {
            if (!_indicator.Static)
            {
                _active = true;
            }
        }

        private void Deactivate()
        {
            if (!_indicator.Static)
            {
                _active = false;
            }
        }

        /// <summary>
        /// Only detaches from the aggregator events. The wrapped indicator and any PanelClick
        /// handlers stay attached to the wrapped indicator.
        /// </summary>
        public void Dispose()
        {
            _aggregator.ShowBottomPanel.Unsubscribe(Activate);
            _aggregator.HideBottomPanel.Unsubscribe(Deactivate);
        }

        public bool EqualsBySceneObject(global::Evtero.Scene.V3.ControlNode sceneObject)
        {
            return _indicator.EqualsBySceneObject(sceneObject);
        }

        public bool EqualsBySceneObject(global::BRITEVEX.Contracts.Slots.IFreeSpinIndicator freeSpinIndicator)
        {
            return _indicator.EqualsBySceneObject(freeSpinIndicator);
        }
    }
}
