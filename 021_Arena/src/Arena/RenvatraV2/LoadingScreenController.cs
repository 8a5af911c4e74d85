/*
 * Shows the classic room loading screen for as long as the controller runs. The screen is created
 * once when the controller initializes, added to the canvas on each start, removed on each stop
 * and disposed with the controller. Cancel does nothing, so the screen stays up until whoever owns
 * the controller stops it.
 */
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.PopupSystem;
using SYDENOR.Common.Resources;
using EventStreaming;
using DT;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.I18N.StringFormatters;
using SYDENOR.Common.Mvc;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.ClassicRoom;
using BRITEVEX.Arena.Arena.ClassicRoom.Help;
using BRITEVEX.Arena.Arena.ClassicRoom.InactiveUsers;
using BRITEVEX.Arena.Resources;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Api.LobbyApi;
using BRITEVEX.Shared.Entities.Chat;
using BRITEVEX.Shared.Entities.Purchases;
using BRITEVEX.Shared.Events;
using BRITEVEX.Shared.Inbox.QuestModel;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Svc.Context;
using Evtero;
using Evtero.Graphics;
using Evtero.SceneV2.Widgets;
using XLog;
using Evtero.Scene;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Arena.Svc;
using BRITEVEX.Arena.Svc.Presenters;
using BRITEVEX.Arena.Arena.Apollo;
using BRITEVEX.Arena.Dev.UI;
using ImageScene = Evtero.Scene.ImageScene;
using Evtero.SceneV2;
using BRITEVEX.Arena.Configs;

namespace BRITEVEX.Arena.Game
{
    public class ClassicRoomLoadingScreenController : ControllerBase, ICancallable
    {
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Holds the classic room screen. It stays null until OnInitialize runs, so start, stop and
        /// dispose assume initialization came first, and the same instance is reused on every
        /// restart.
        /// </summary>
        private ClassicRoomLoadingScreen _loginScreen;

        public ClassicRoomLoadingScreenController(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        protected override void OnInitialize()
        {
            _loginScreen = _uiFactory.CreateAndInitialize<ClassicRoomLoadingScreen>();
        }

        protected override void OnStart()
        {
            Canvas.AddChild(_loginScreen);
        }

        protected override void OnStop()
        {
            Canvas.RemoveChild(_loginScreen);
        }

        /// <summary>
        /// Only disposes the screen; removal from the canvas relies on OnStop having already run.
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
