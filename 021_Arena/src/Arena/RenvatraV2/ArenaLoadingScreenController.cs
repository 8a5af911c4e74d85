/*
 * Shows a loading screen while the controller runs. The screen is built once in OnInitialize,
 * added to the canvas on each start, removed on each stop, and disposed with the controller.
 * Cancel does nothing, so cancelling leaves the screen up until the controller is stopped.
 */
using DT;
using SYDENOR.Common;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.I18N.StringFormatters;
using SYDENOR.Common.Mvc;
using SYDENOR.Common.Network;
using SYDENOR.Common.PopupSystem;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.ClassicRoom;
using BRITEVEX.Arena.Arena.ClassicRoom.Help;
using BRITEVEX.Arena.Resources;
using BRITEVEX.Arena.Svc.Presenters;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Api.LobbyApi;
using BRITEVEX.Shared.Entities.Chat;
using BRITEVEX.Shared.Entities.Purchases;
using BRITEVEX.Shared.Events;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Arena.Svc;
using BRITEVEX.Arena.Arena.ClassicRoom.InactiveUsers;
using BRITEVEX.Shared.Svc.Context;
using Evtero;
using BRITEVEX.Shared.Inbox.QuestModel;
using Evtero.Graphics;
using Evtero.SceneV2.Widgets;
using XLog;
using Evtero.Scene;
using ImageScene = Evtero.Scene.ImageScene;
using Evtero.SceneV2;
using BRITEVEX.Arena.Configs;

namespace BRITEVEX.Arena.Game
{
    public class ArenaLoadingScreenController : ControllerBase, ICancallable
    {
        private readonly UIFactory _uiFactory;
        private readonly ResourceManager _resourceManager;
        /// <summary>
        /// Stays null until OnInitialize runs, and the same instance is reused across start and
        /// stop cycles, so start, stop and dispose all depend on initialization having happened
        /// first.
        /// </summary>
        private Login.UI.LoadingScreen _loginScreen;
        /// <summary>
        /// Read only in OnStart, so it must be set before start to show the back-to-lobby label; a
        /// change made while running takes effect on the next start.
        /// </summary>
        public bool ShowText;

        public ArenaLoadingScreenController(UIFactory uiFactory, ResourceManager resourceManager)
        {
            _uiFactory = uiFactory;
            _resourceManager = resourceManager;
        }

        protected override void OnInitialize()
        {
            _loginScreen = _uiFactory.CreateAndInitialize<Login.UI.LoadingScreen>();
        }

        protected override void OnStart()
        {
            Canvas.AddChild(_loginScreen);
            if (ShowText)
            {
                _loginScreen.BackToLobbyLabel_ShowElement();
            }
        }

        protected override void OnStop()
        {
            Canvas.RemoveChild(_loginScreen);
        }

        /// <summary>
        /// Disposes the screen without detaching it, so removal from the canvas depends on OnStop
        /// having run first.
        /// </summary>
        protected override void OnDispose()
        {
            _loginScreen.Dispose();
        }

        public void Cancel()
        {
        }
    }
}
