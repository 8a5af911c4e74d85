/*
 * Creates a simple icon view for one of three fixed features and reports it to the bottom panel.
 * OnInitialize builds the view from a resource index looked up for the feature, lets the resource
 * checker enable or disable it, and wires the click handler. OnStart then dispatches the feature
 * as available or not, depending on whether creation succeeded. Clicks raise the feature's event
 * on the shared aggregator.
 */
using System;
using System.Collections.Generic;
using Evtero.Components;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SimpleFeatureIconController : BottomIconControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SimpleFeatureIconController");
        private readonly FeatureIcon _currentIconItem;

        /// <summary>
        /// Maps each supported feature to the index passed to the UI factory. For example,
        /// Scoreboard maps to 1.
        /// </summary>
        private readonly Dictionary<FeatureIcon, int> _supportedIcons =
            new Dictionary<FeatureIcon, int>
            {
                {FeatureIcon.Classics, 0},
                {FeatureIcon.Scoreboard, 1},
                {FeatureIcon.Boosters, 2}
            };

        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly UIFactory _uiFactory;
        private readonly IFeatureIconResourceChecker _featureIconResourceChecker;
        private SimpleFeatureIconView _iconView;

        public SimpleFeatureIconController(FeatureIcon currentIconItem,
            FeatureIconEventAggregator featureIconEventAggregator,
            UIFactory uiFactory,
            IFeatureIconResourceChecker featureIconResourceChecker,
            RenvatraAnalytics analytics)
            : base(currentIconItem, analytics)
        {
            _currentIconItem = currentIconItem;
            _featureIconEventAggregator = featureIconEventAggregator;
            _uiFactory = uiFactory;
            _featureIconResourceChecker = featureIconResourceChecker;
        }

        protected override void OnInitialize()
        {
            try
            {
                // A feature missing from the map makes the indexer throw KeyNotFoundException. The
                // catch below logs it and leaves _iconView null, so OnStart reports the feature as
                // not available.
                _iconView =
                    _uiFactory.Create<SimpleFeatureIconView, MultiSceneResourceAttribute>(true,
                        _supportedIcons[_currentIconItem]);


                // The checker receives the view's enable and disable methods as callbacks and
                // decides which one applies for this feature.
                _featureIconResourceChecker.Check(_currentIconItem, _iconView.SetEnableState, _iconView.SetDisableState);

                _iconView.Clicked += HandleIconClicked;
            }
            catch (Exception e)
            {
                Log.Error($"Failed to create {nameof(SimpleFeatureIconView)} with feature id {_currentIconItem}", e);
            }
        }

        private void HandleIconClicked()
        {
            // Scoreboard calls DoIconAction directly and skips the OnIconClick path that the other
            // features go through.
            if (_currentIconItem == FeatureIcon.Scoreboard)
            {
                DoIconAction();
                return;
            }

            OnIconClick();
        }

        protected override void OnStart()
        {
            if (_iconView != null)
            {
                DispatchFeatureAvailable(this, _iconView);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The checker is destroyed even when creating the view failed.
            _featureIconResourceChecker.Destroy();
            if (_iconView != null)
            {
                _iconView.Clicked -= HandleIconClicked;
                _iconView.Dispose();
            }
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(_currentIconItem);
        }
    }
}
