/*
 * Controls the Blast pick-game bottom-panel icon. OnStart fetches progress info for the Blast
 * type, then loads the lobby icon image and the game name from dynamic assets keyed by the game's
 * asset id. If the progress info or either asset is missing, it dispatches feature-not-available
 * and stops. Otherwise it fills the view, runs the base start and activates the icon. Every await
 * is followed by an IsControllerAlive check. Clicks run the start command with the game's id.
 */
using System;
using BRITEVEX.PickGame.API.Model;
using XLog;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.BlastGame.Command;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.PickGame.API.Enum;
using BRITEVEX.PickGame.API.Service;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class BlastGameIconController : ExpirableFeatureIconControllerBase<BlastGameIconView>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BlastGameIconController));

        private readonly IPickGameProgressService _pickGameProgressService;
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly ICommandFactory _commandFactory;
        /// <summary>
        /// Set at the start of OnStart. DoIconAction and TimeLeft read its game id and finish time.
        /// </summary>
        private PickGameProgressInfoModel _pickGameProgressInfoModel;
        
        public BlastGameIconController
        (
            UIFactory uiFactory,
            RenvatraAnalytics analytics, 
            IPickGameProgressService pickGameProgressService,
            IDynamicAssetsService dynamicAssetsService,
            ICommandFactory commandFactory)
            : base(uiFactory, FeatureIcon.BlastGame, analytics)
        {
            _pickGameProgressService = pickGameProgressService;
            _dynamicAssetsService = dynamicAssetsService;
            _commandFactory = commandFactory;
        }

        protected override void DoIconAction()
        {
            _commandFactory.Get<BlastGameStartCommand>()
                .Execute(this, _pickGameProgressInfoModel.PickGameId);
        }

        protected override async void OnStart()
        {
            _pickGameProgressInfoModel = await _pickGameProgressService.GetPickGameProgressInfo(PickGameType.Blast);
            
            if (!IsControllerAlive)
            {
                return;
            }

            // The Empty sentinel means there is no active Blast game, so no assets are requested.
            if (_pickGameProgressInfoModel == PickGameProgressInfoModel.Empty)
            {
                DispatchFeatureNotAvailable(this);
                Log.Info(LogCategory.Feature, $"No active blast games!");
                return;
            }

            // Runs before any assets are loaded or the icon is activated. It goes through the
            // normal click path, which runs the start command at once or after the scoreboard
            // placeholder hides.
            CheckBlastGameStatus();

            var lobbyIcon = await _dynamicAssetsService.GetMediaAssetWithCache(_pickGameProgressInfoModel.AssetId,
                "lobbyIconUrl", StopToken);
            
            if (!IsControllerAlive)
            {
                return;
            }
            
            if (lobbyIcon == null)
            {
                DispatchFeatureNotAvailable(this);
                Log.Info(LogCategory.Feature, $"Blast Game lobby icon was not found!");
                return;
            }
            
            View.SetLobbyIcon(lobbyIcon);
            
            var lobbyName = await _dynamicAssetsService.GetTextAssetWithCache(_pickGameProgressInfoModel.AssetId,
                "blastGameName", StopToken);
            
            if (!IsControllerAlive)
            {
                return;
            }
            
            if (lobbyName == null)
            {
                DispatchFeatureNotAvailable(this);
                Log.Info(LogCategory.Feature, $"Blast Game name was not found!");
                return;
            }
            
            View.SetLobbyName(lobbyName);
            
            // The base start runs only after the progress info, the icon and the name have all
            // been found.
            base.OnStart();
            
            ActivateIcon();
        }

        private void CheckBlastGameStatus()
        {
            if (_pickGameProgressInfoModel.IsProgressCompleted)
            {
                OnIconClick();
            }
        }

        protected override void ActivateIcon()
        {
            base.ActivateIcon();
            // This click subscription is reached only by OnStart's full success path, so an
            // unavailable game never receives taps.
            View.Clicked += OnIconClick;
        }

        protected override TimeSpan TimeLeft()
        {
            // For example, a finish time 2 hours after the current UTC time gives 2 hours. The
            // value becomes negative once the finish time has passed.
            return _pickGameProgressInfoModel.FinishTime - DateTime.UtcNow;
        }

        protected override void OnDispose()
        {
            if (View != null)
            {
                View.Clicked -= OnIconClick;
            }

            base.OnDispose();
        }
    }
}
