/*
 * Runs the Doors game icon in the bottom panel. On start it fetches the Doors pick-game progress
 * and reports the feature unavailable when there is none. Otherwise it skins the view with texts
 * and media keyed by the game's id. If the progress is already completed, it triggers the icon
 * click at once. After that the base class shows the icon and runs its countdown, which is
 * measured against the progress finish time, and a click runs the Doors game start command.
 */
using System;
using Core.Ext;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.DoorsGame.API;
using BRITEVEX.DoorsGame.Command;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.PickGame.API.Enum;
using BRITEVEX.PickGame.API.Model;
using BRITEVEX.PickGame.API.Service;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons {
    public class DoorsGameIconController : ExpirableFeatureIconControllerBase<DoorsGameIconView> {
        private static readonly Logger Log = LogManager.Default.GetLogger("DoorsGameIconController");

        private readonly IPickGameProgressService _pickGameProgressService;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Set once in OnStart and then read by CheckDoorsGameStatus and by every TimeLeft call of
        /// the base timer.
        /// </summary>
        private PickGameProgressInfoModel _pickGameProgressInfoModel;

        public DoorsGameIconController(
            UIFactory uiFactory,
            RenvatraAnalytics analytics,
            IPickGameProgressService pickGameProgressService,
            ICommandFactory commandFactory
        ) : base(
            uiFactory,
            FeatureIcon.DoorsGame,
            analytics
        ) {
            _pickGameProgressService = pickGameProgressService;
            _commandFactory = commandFactory;
        }
            
        protected override void DoIconAction()
        {
            _commandFactory.Get<DoorsGameStartCommand>().Execute(this);
        }

        /// <summary>
        /// Async void override: base.OnStart and ActivateIcon run only after the progress fetch and
        /// both customization calls. An alive check follows the await and each customization call,
        /// so a controller stopped in the meantime never dispatches or activates its icon.
        /// </summary>
        protected override async void OnStart()
        {
            _pickGameProgressInfoModel = await _pickGameProgressService.GetPickGameProgressInfo(PickGameType.DoorsGame);

            if (IsControllerAlive == false)
                return;

            // Empty progress means no active Doors game. Returning before base.OnStart means the
            // feature is never dispatched as available.
            if (_pickGameProgressInfoModel == PickGameProgressInfoModel.Empty)
            {
                DispatchFeatureNotAvailable(this);
                Log.Info(LogCategory.Feature, "No active doors games!");
                return;
            }

            var assetKey = DoorsGameDynamicAssetsKeyFactory.GetGeneralAssetKey(_pickGameProgressInfoModel.PickGameId);

            var customization = _commandFactory.Get<IDynamicAssetsCustomizationCommand>();
            customization.CustomizeAsTexts(
                assetKey,
                DoorsGameDynamicAssetsComposer.GeneralFeatureTextAssets,
                View,
                DynamicAssetsCustomizationStrategy.All,
                StopToken);
            
            if (IsControllerAlive == false)
                return;

            customization.CustomizeAsMedia(
                assetKey,
                DoorsGameDynamicAssetsComposer.GeneralFeatureGraphicAssets,
                View,
                DynamicAssetsCustomizationStrategy.All,
                StopToken);
            
            if (IsControllerAlive == false)
                return;
            
            // Runs before the icon is activated, so a completed game goes through the same click
            // handling as a tap before the countdown starts.
            CheckDoorsGameStatus();

            base.OnStart();

            ActivateIcon();
        }

        private void CheckDoorsGameStatus() 
        {
            if (_pickGameProgressInfoModel.IsProgressCompleted)            
                OnIconClick();            
        }
                
        protected override void ActivateIcon()
        {
            base.ActivateIcon();
            View.Clicked += OnIconClick;
        }

        /// <summary>
        /// Goes negative once FinishTime passes, which the base timer treats as expiry. For
        /// example, a finish 30 seconds after now gives 30 seconds.
        /// </summary>
        protected override TimeSpan TimeLeft() { 
			return _pickGameProgressInfoModel.FinishTime - DateTime.UtcNow;
        }

        /// <summary>
        /// Unsubscribes the click before base.OnDispose disposes View. The null check covers
        /// disposal before OnInitialize created the view.
        /// </summary>
        protected override void OnDispose() {
            if (View != null)
                View.Clicked -= OnIconClick;
            
            base.OnDispose();
        }
    }
}
