/*
 * Scene-backed icon that shows one game's image and the lock state that matches the game's current
 * model. AsGame binds a GameModel and subscribes to its Refreshed event, and each refresh sends
 * the image URL to a web image node. It then picks one lock state and sends it as a named event to
 * the container's state machine. The button's clicks are forwarded through Clicked. Clear and
 * Dispose detach from the model so it stops calling back into this control.
 */
using System;
using ContentSystem.Scenes;
using Core.Controllers.Infra;
using Core.Utils;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Games.API.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.FriendScoreboard
{
    [SceneResource(@"Scoreboard/iconWithMachine.object")]
    [MultiSceneResource(global::ContentSystem.Scenes.SceneVersion.PortraitFull,"Scoreboard/iconWithMachine.object","Scoreboard/iconWithMachineHaxe.object")]
    public class FriendScoreboardMachineIcon : UIControlV3
    {
        /// <summary>
        /// Assigned by InitializeComponents from scene ids; the constructor body uses _gameButton
        /// and _gameContainer, so those lookups must already have run by then.
        /// </summary>
        public ControlNode _iconWithMachineContainer;
        public ButtonNode _gameButton;
        public MultilineBitmapTextNode _unlockedAtLevelTxt;
        public ContainerNode _gameContainer;
        private readonly WebImageNode _webImageNode;
        private GameModel _game;


        /// <summary>
        /// Starts as an empty delegate so the forwarding lambda can raise it without a null check;
        /// Clear puts it back to empty to drop every subscriber.
        /// </summary>
        public event Action Clicked = ()=> { };

        public FriendScoreboardMachineIcon(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(rootSceneObject, contentManager)
        {
            _webImageNode = new WebImageNode(Game, webImageLoader, true);
            _gameButton.Clicked += () => Clicked();

            _gameContainer.AddChild(_webImageNode);
        }

        /// <summary>
        /// Unhooks the previous model first so its refreshes stop redrawing this icon, then hooks
        /// the new one and draws at once. game must not be null, because its Refreshed event is
        /// subscribed right away. Returns this so calls can be chained.
        /// </summary>
        public FriendScoreboardMachineIcon AsGame(GameModel game)
        {
            if (_game != null)
            {
                _game.Refreshed -= UpdateGameView;
            }

            _game = game;
            _game.Refreshed += UpdateGameView;
            UpdateGameView();

            return this;
        }

        /// <summary>
        /// The model's event keeps a reference to UpdateGameView, so unsubscribing here stops a
        /// live model from updating a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_game != null)
            {
                _game.Refreshed -= UpdateGameView;
            }

            base.Dispose(disposing);
        }

        private void UpdateGameView()
        {
            UpdateGameView(_game);
        }

        /// <summary>
        /// The checks run in a fixed order of priority. A level lock wins over maintenance or
        /// coming soon, which wins over a plain lock. Example: a game that still needs a level and
        /// is also in maintenance shows the level lock with its label.
        /// </summary>
        private void UpdateGameView(GameModel game)
        {
            _webImageNode.Url = game.GameIconUrl;

            if (game.CanBeOpenedByLevel && !game.IsUnlockedByLevel)
                AsLockedByLevel(game.UnlockedFromLevel);
            else if (game.IsMaintenance || game.IsComingSoon)
                AsUnavailable();
            else if (game.IsLocked)
                AsLocked();
            else
                WithoutLock();
        }

        private FriendScoreboardMachineIcon AsUnavailable()
        {
            IconWithMachineContainer_GrayIcon();

            return this;
        }

        private FriendScoreboardMachineIcon AsLocked()
        {
            IconWithMachineContainer_LockGameLockedWithoutLabel();

            return this;
        }

        private FriendScoreboardMachineIcon AsLockedByLevel(int levelToUnlock)
        {
            IconWithMachineContainer_LockGameLocked();

            // Fills the localized template with the level number, for example 10, so the label
            // names the level that unlocks the game.
            _unlockedAtLevelTxt.TextBlockRenderer.Text = string.Format(AppResources.FriendScoreboard_Unlocked_At_level, levelToUnlock);

            return this;
        }

        private FriendScoreboardMachineIcon WithoutLock()
        {
            IconWithMachineContainer_LockHide();

            return this;
        }

        /// <summary>
        /// Makes the icon ready for reuse with another AsGame call. It does not reset the image URL
        /// or the lock visuals.
        /// </summary>
        public void Clear()
        {
            Clicked = ()=> { };

            if (_game != null)
            {
                _game.Refreshed -= UpdateGameView;
                _game = null;
            }
        }

		
        /// <summary>
        /// Each helper sends a string event to a scene state machine; the strings must match the
        /// state names defined in the scene resource.
        /// </summary>
        public void IconWithMachineContainer_LockHide()
        {
            _iconWithMachineContainer.StateMachine.SendEvent(new ParamEvent<string>("lockHide"));
        }

        public void IconWithMachineContainer_LockGameLocked()
        {
            _iconWithMachineContainer.StateMachine.SendEvent(new ParamEvent<string>("lockGameLocked"));
        }

        public void IconWithMachineContainer_LockPayToUnlock()
        {
            _iconWithMachineContainer.StateMachine.SendEvent(new ParamEvent<string>("lockPayToUnlock"));
        }

        public void IconWithMachineContainer_GrayIcon()
        {
            _iconWithMachineContainer.StateMachine.SendEvent(new ParamEvent<string>("grayIcon"));
        }

        public void IconWithMachineContainer_LockGameLockedWithoutLabel()
        {
            _iconWithMachineContainer.StateMachine.SendEvent(new ParamEvent<string>("lockGameLockedWithoutLabel"));
        }

        public void GameButton_Up()
        {
            _gameButton.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        /// <summary>
        /// The lookups are nested: GameButton is found inside the container and GameContainer
        /// inside the button, so this order is required.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconWithMachineContainer = _sceneObject.FindById<ControlNode>(@"IconWithMachineContainer");
            _gameButton = _iconWithMachineContainer.FindById<ButtonNode>(@"GameButton");
            _unlockedAtLevelTxt = _iconWithMachineContainer.FindById<MultilineBitmapTextNode>(@"unlockedAtLevelTxt");
            _gameContainer = _gameButton.FindById<ContainerNode>(@"GameContainer");


            base.InitializeComponents();
        }
    }
}
