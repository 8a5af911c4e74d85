/*
 * Generic bottom-bar controller that shows a locked placeholder icon of view type T for a feature
 * that is not yet unlocked. The view is created on initialize, then shown locked and reported
 * available on start. Assets for the configured tag are requested at start without waiting for
 * them. A click shows a tooltip carrying the unlock level from IUnlockFeatureChecker and a
 * position chosen from the icon's slot number. Per-instance settings arrive through the nested
 * Parameter class.
 */
using Core.Controllers;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using ContentSystem.Scenes;
using JetBrains.Annotations;
using Linq.Extras;
using SYDENOR.Common;
using SYDENOR.Common.View;
using UnityEngine.Scripting;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class LockBottomIconController<T> : BottomIconControllerBase where T : LockIconViewBase, IDisposableOwner
    {
        /// <summary>
        /// Slot numbers that bound the tooltip position: slots at or below the first anchor the
        /// tooltip left, slots at or above the last anchor it right.
        /// </summary>
        private const int FirstPositionId = 1;
        private const int LastPositionId = 6;

        private readonly UIFactory _uiFactory;
        private readonly GameFeature _gameFeature;
        private readonly IUnlockFeatureChecker _featuresService;
        private readonly IRemoteAssetsHandler                    _assetsHandler;
        private readonly string _assetsTag;
        private readonly int _positionId;

        [CanBeNull] private T _lockIcon;

        public LockBottomIconController
        (
            [NotNull] Parameter parameter,
            RenvatraAnalytics analytics,
            UIFactory uiFactory,
            IUnlockFeatureChecker featuresService,
            IRemoteAssetsHandler                    assetsHandler
        )
            : base(parameter.FeatureIcon, analytics)
        {
            _uiFactory = uiFactory;
            _gameFeature = parameter.GameFeature;
            _featuresService = featuresService;
            _assetsHandler = assetsHandler;
            _assetsTag = parameter.AssetsTag;
            _positionId = parameter.PositionId;
        }

        protected override void OnInitialize()
        {
            _lockIcon = _uiFactory.CreateAndInitialize<T>();
        }

        protected override void OnStart()
        {
            // Fire-and-forget request; the lock icon is shown and reported available without
            // waiting for the assets.
            RequestAssets();
            _lockIcon.LockIconClicked += OnIconClick;
            _lockIcon.ShowLock();
            DispatchFeatureAvailable(this, _lockIcon);
        }

        private void RequestAssets()
        {
            // A null or empty tag means there are no remote assets to request for this feature.
            if (_assetsTag.IsNullOrEmpty()) return;
            _assetsHandler.RequestResources(_assetsTag);
        }

        protected override void DoIconAction()
        {
            _lockIcon.ShowLockTooltip(GetUnlockLevel(), GetStateByPositionId());
        }

        private string GetUnlockLevel()
        {
            // The unlock level is handed to the tooltip as text.
            return _featuresService.GetUnlockLevel(_gameFeature).ToString();
        }

        private string GetStateByPositionId()
        {
            // Example: position 1 (or 0) gives left, 6 or more gives right, and 3 gives central.
            if (_positionId <= FirstPositionId) return LockTooltipPosition.LeftPosition;
            if (_positionId >= LastPositionId) return LockTooltipPosition.RightPosition;
            return LockTooltipPosition.CentralPosition;
        }
        
        protected override void OnStop()
        {
            _lockIcon.LockIconClicked -= OnIconClick;
        }

        [Preserve]
        protected override void OnDispose()
        {
            _lockIcon.DisposeIfNotNull();
        }
        
        /// <summary>
        /// Per-instance configuration, copied into readonly fields by the constructor; PositionId
        /// selects the tooltip side.
        /// </summary>
        public class Parameter
        {
            public FeatureIcon FeatureIcon;
            public GameFeature GameFeature;
            public string AssetsTag;
            public int PositionId;
        }
    }
}
