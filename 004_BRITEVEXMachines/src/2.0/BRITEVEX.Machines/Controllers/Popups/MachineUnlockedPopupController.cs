/*
 * Shows a modal popup announcing one or more unlocked games and turns the player's choice into
 * navigation. OnInitialize builds the popup from the public Games array, which must be set before
 * initialization and hold at least one entry. OnStart awaits the modal result, raises a
 * game-switch or return-to-arena event, and then completes. OnDispose releases the popup built in
 * OnInitialize.
 */
using System.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.UI.Popups.MachineUnlocked;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Navigation.Events;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Machines.Controllers.Popups
{
    public class MachineUnlockedPopupController : ControllerWithResultBase
    {
        private readonly UIFactory _uiFactory;
        private readonly RemoteResources.RemoteResourceManager<int, RemoteResource> _remoteResourceManager;
        private readonly IGameIconProvider _gameIconProvider;
        private MachineUnlockedPopup _popup;

        /// <summary>
        /// Set by the creator before OnInitialize. Index 0 is read unconditionally and index 1 only
        /// when there are two or more entries, so any later entries are ignored.
        /// </summary>
        public GameModel[] Games;

        public MachineUnlockedPopupController(UIFactory uiFactory, RemoteResources.RemoteResourceManager<int, RemoteResource> remoteResourceManager, IGameIconProvider gameIconProvider)
        {
            _uiFactory = uiFactory;
            _remoteResourceManager = remoteResourceManager;
            _gameIconProvider = gameIconProvider;
        }

        protected override void OnInitialize()
        {
            _popup = _uiFactory.CreateAndInitialize<MachineUnlockedPopup>();
            // Play-now is offered only for a single game whose resources are downloaded and which
            // needs no app update. With two games it stays false even if both are ready.
            _popup.CanPlayNow = Games.Length == 1 && _remoteResourceManager.IsDownloaded(Games[0].GameId) && !Games[0].AppUpdateRequired;
            // The icon tasks are waited on synchronously, so both images are in hand before
            // SetIcons.
            var image1 = _gameIconProvider.Get(Games[0], default(CancellationToken)).Result;
            var image2 = default(Evtero.Sprite.SpriteFrameSheet);

            if (Games.Length > 1)
            {
                image2 = _gameIconProvider.Get(Games[1], default(CancellationToken)).Result;
            }

            _popup.SetIcons(image1, image2);
        }

        protected override async void OnStart()
        {
            var result = await ViewContext.ShowModal(_popup, StopToken);

            // A modal that doesn't complete dispatches nothing, but Complete below still runs.
            if (result.IsCompleted)
            {
                if (result.Result == MachineUnlockedPopupDestination.PlayNow)
                {
                    DispatchBubblingEvent(new SwitchGameEvent(Games[0]));
                }
                else if (result.Result == MachineUnlockedPopupDestination.BackToLobby)
                {
                    DispatchBubblingEvent(new BackToArenaEvent());
                }
            }

            Complete();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _popup.Dispose();
        }
    }
}
