/*
 * Picks the game to run in stand mode. A nonzero StandMode.GameId is used directly. Otherwise a
 * selector popup lists unlocked games with ids below 10000, highest id first, and is shown again
 * until an item is picked or the controller stops. The chosen id is looked up in the games
 * repository and returned as the result.
 */
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Games;

namespace BRITEVEX.Arena.Stand
{
    public class StandSelectGameController : ControllerWithResultBase<StandMachineControllerResultBase>
    {
        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IGamesProvider _gamesProvider;

        public StandSelectGameController(IUIFactory uiFactory,
            IOverlayFactory overlayFactory, IUserInfoProvider userInfoProvider, IGamesProvider gamesProvider)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _userInfoProvider = userInfoProvider;
            _gamesProvider = gamesProvider;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            RunFlow();
        }

        private async void RunFlow()
        {
            // Zero means no preset game, so the player is asked to choose.
            var machineId = BRITEVEX.Shared.StandMode.GameId == 0 ? await SelectGame() : BRITEVEX.Shared.StandMode.GameId;
            var game = _gamesProvider.GamesRepository.GetById(machineId);
            Complete(new StandMachineControllerResultBase(this, game));
        }

        private async Task<int> SelectGame()
        {
            SelectItemModel selectedItem = null;
            var games = Createitems();
            // A popup closed without completing leaves selectedItem null, and the loop shows it
            // again for as long as the controller is alive.
            do
            {
                var result = await this.CreateAndShowPopup<SelectItemModel, Evtero.Scene.V3.AbstractNode>(_overlayFactory, () =>
                    _uiFactory.CreateAndInitialize<SelectorPopup>().WithTitle("GAME SELECTION").WithData(games));
                if (result.IsCompleted)
                {
                    selectedItem = result.Result;
                }
            } while (selectedItem == null && IsControllerAlive);

            // ConfigUrl carries the game id as text, written by Createitems, so parsing it gives
            // the id back.
            return int.Parse(selectedItem?.ConfigUrl);
        }

        private SelectItemModel[] Createitems()
        {
            // Example: unlocked games 3, 7 and 12000 give the items "7. name" and "3. name"; 12000
            // is dropped by the id limit.
            return _gamesProvider.GamesRepository.All
                .Where((model, i) => model.IsUnlocked(_userInfoProvider.UserLevel))
                .Where((model, i) => model.GameId < 10000)
                .OrderByDescending(model => model.GameId)
                .Select(g => new SelectItemModel {Name = $"{g.GameId}. {g.Name}", ConfigUrl = g.GameId.ToString()})
                .ToArray();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
