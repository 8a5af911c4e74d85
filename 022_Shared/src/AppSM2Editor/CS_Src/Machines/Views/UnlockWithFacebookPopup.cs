/*
 * Popup asking the player to connect Facebook to unlock a game. ForGame stores the game, fills the
 * description and starts an asynchronous icon load into a sprite that the constructor adds to the
 * icon container. The connect button logs an analytics path and raises ConnectToFacebookClicked
 * without closing the popup. The close button logs and closes with Unit.Nothing. Both analytics
 * paths read GameModel.Name, so ForGame must be called before either button is pressed.
 */
using System;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Resources;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Machines.Views
{
    [SceneResource("Popups/UnlockWithFB/sceneUnlockWithFBPopup@.object", ScreenConstructor.Size480x320)]
    public class UnlockWithFacebookPopup : Popup<Unit>
    {
        private readonly IGameIconProvider _gameIconProvider;
        private readonly RenvatraAnalytics _analytics;
        private readonly SpriteSceneObject _iconWebImageSceneObject;

        public GameModel GameModel;

        #region Children Properties

        protected TextSceneObject _titleTxt;
        protected MultilineTextSceneObject _line1Txt;
        protected Evtero.SceneV2.Widgets.Button _connectBtn;
        protected SceneObject _iconContainer;
        protected SceneObject _imageContainer;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _btnName;

        #endregion

        public UnlockWithFacebookPopup(SceneObject rootSceneObject, IGameIconProvider gameIconProvider, RenvatraAnalytics analytics)
            : base(rootSceneObject)
        {
            _gameIconProvider = gameIconProvider;
            _analytics = analytics;

            // Created in code rather than found by id; it is parented to _iconContainer, which
            // InitializeComponents must already have assigned.
            _iconWebImageSceneObject = new SpriteSceneObject(rootSceneObject.Game);
            _iconContainer.AddChild(_iconWebImageSceneObject);

            _connectBtn.Clicked += OnConnectClicked;
            _closeBtn.Clicked += OnCloseClicked;
        }

        #region Events

        /// <summary>
        /// The empty default delegate lets OnConnectClicked invoke this without a null check when
        /// no handler is attached.
        /// </summary>
        public event Action ConnectToFacebookClicked = delegate { };

        #endregion

        public UnlockWithFacebookPopup ForGame(GameModel game)
        {
            GameModel = game;
            _line1Txt.Text = game.FacebookUnlockDescription ?? String.Empty;
            SetIcon();
            return this;
        }

        /// <summary>
        /// Because this is async void, ForGame returns before the icon arrives, and exceptions here
        /// do not reach ForGame's caller. If the provider returns null, the sprite stays empty.
        /// </summary>
        private async void SetIcon()
        {
            var spriteFrameSheet = await _gameIconProvider.Get(GameModel, CloseToken);
            if (spriteFrameSheet == null)
                return;
            _iconWebImageSceneObject.SpriteFrameSheet = spriteFrameSheet;
            var dim = spriteFrameSheet[0].Dimension;
            // Sets the origin to the first frame's centre by halving with a shift: a 128 by 96
            // frame gives 64, 48. Odd sizes round down, so 75 gives 37.
            _iconWebImageSceneObject.Model.Origin = new Vector2D(dim.Width >> 1, dim.Height >> 1);
        }

        #region CallBacks

        private void OnConnectClicked()
        {
            _analytics.TrackUI(String.Format("/lobby/connect_to_unlock/{0}/fb_connect", GameModel.Name));
            ConnectToFacebookClicked();
        }

        private void OnCloseClicked()
        {
            _analytics.TrackUI(String.Format("/lobby/connect_to_unlock/{0}/close", GameModel.Name));
            DoClose(Unit.Nothing);
        }

        #endregion

        protected override void InitializeComponents()
        {
            _titleTxt = _sceneObject.FindById<TextSceneObject>("TitleTxt");
            _line1Txt = _sceneObject.FindById<MultilineTextSceneObject>("Line1Txt");
            _connectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>("ConnectBtn");
            _iconContainer = _sceneObject.FindById<SceneObject>("IconContainer");
            _imageContainer = _sceneObject.FindById<SceneObject>("ImageContainer");
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>("CloseBtn");
            _btnName = _connectBtn.FindById<TextSceneObject>("BtnName");

            base.InitializeComponents();
        }
    }
}
