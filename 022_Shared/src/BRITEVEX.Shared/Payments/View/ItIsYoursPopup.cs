/*
 * Popup announcing that a game is now unlocked. It shows the game's icon and optional background
 * image and tracks clicks on play-now and close. The constructor wires the buttons and places two
 * image objects into their containers. Initialize must then be called with the game, because both
 * click handlers read GameInfo.Name. Initialize starts the icon and background loads together and
 * completes when both have finished.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Resources;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource(@"Popups/sceneItIsYoursWithBGPopup@.object")]
    public class ItIsYoursPopup : Popup<Unit>
    {
        private readonly IGameIconProvider          _gameIconProvider;
        private readonly RenvatraAnalytics        _analytics;
        /// <summary>
        /// Despite its name, this field holds a sprite object that receives the frame sheet from
        /// the icon provider, not a web image.
        /// </summary>
        private readonly SpriteSceneObject          _iconWebImageSceneObject;
        private readonly WebImageSceneObject        _backgroundWebImageSceneObject;

        protected Button _closeBtn;

        protected TextSceneObject _titleTxt;

        protected SceneObject _content;

        protected TextSceneObject _line1Txt;

        protected Button _playNowBtn;

        protected SceneObject _iconContainer;

        protected SceneObject _imageContainer;

        protected TextSceneObject _btnName;

        public ItIsYoursPopup(SceneObject sceneObject,
                              WebImageLoader webImageLoader,
                              IGameIconProvider gameIconProvider,
                              RenvatraAnalytics analytics)
            : base(sceneObject)
        {
            _gameIconProvider   = gameIconProvider;
            _analytics          = analytics;

            _playNowBtn.Clicked += OnPlayNowClicked;
            _closeBtn.Clicked   += OnCloseClicked;

            // OnCloseClicked only records analytics and does not close anything itself; closing on
            // this button is left to HandleCloseButton.
            this.HandleCloseButton(_closeBtn);

            _iconWebImageSceneObject        = new SpriteSceneObject(sceneObject.Game, null);
            _backgroundWebImageSceneObject  = new WebImageSceneObject(sceneObject.Game, webImageLoader);

            // Both image objects are added once here and are refilled on each Initialize, not
            // recreated.
            _iconContainer.AddChild(_iconWebImageSceneObject);
            _imageContainer.AddChild(_backgroundWebImageSceneObject);

            _btnName.Text = AppResources.Popups_btnName_PlayNowEMark;
        }

        public GameModel GameInfo { get; private set; }

        private void OnPlayNowClicked()
        {
            // Reading GameInfo.Name throws if this runs before Initialize has set GameInfo.
            _analytics.TrackUI($"/pay-to-unlock/{GameInfo.Name}/new-game-opened-pop-up/play-now-button/");
            DoClose(Unit.Nothing);
        }

        private void OnCloseClicked()
        {
            // Uses the same path as play-now, with only the last segment changed to x-button.
            _analytics.TrackUI($"/pay-to-unlock/{GameInfo.Name}/new-game-opened-pop-up/x-button/");
        }

        public async Task Initialize(GameModel game)
        {
            GameInfo = game;

            // Both loads start before either is awaited, so they run concurrently. If the icon
            // task faults, its exception surfaces before the background task is awaited.
            Task setIcon    = SetIcon();
            Task setBg      = SetBackground();

            await setIcon;
            await setBg;
        }

        private async Task SetBackground()
        {
            // A null or empty URL skips loading, which leaves the background object in the
            // container with nothing loaded.
            if (!string.IsNullOrEmpty(GameInfo.MachineUnlockBackgroundUrl))
                await _backgroundWebImageSceneObject.LoadImageAsync(GameInfo.MachineUnlockBackgroundUrl);
        }

        private async Task SetIcon()
        {
            // Passes the popup's CloseToken to the provider. A null result leaves the sprite
            // without a frame sheet.
            var iconSpriteFrameSheet = await _gameIconProvider.Get(GameInfo, CloseToken);

            if (iconSpriteFrameSheet != null)
            {
                _iconWebImageSceneObject.SpriteFrameSheet = iconSpriteFrameSheet;

                // Centers the origin on the first frame, halving with integer shifts: a 101x60
                // frame gives an origin of (50, 30). This assumes the sheet has at least one
                // frame.
                var size = iconSpriteFrameSheet[0].Dimension;
                _iconWebImageSceneObject.Model.Origin =
                    new Vector2D((float)(size.Width >> 1), (float)(size.Height >> 1));
            }
        }

        protected override void InitializeComponents()
        {
            _closeBtn            = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _titleTxt            = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _content             = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            // These lookups search under Content, not the root, so the scene file must nest these
            // items there.
            _line1Txt            = _content.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _playNowBtn          = _content.FindById<Button>(FastString.Make("PlayNowBtn"));
            _iconContainer       = _content.FindById<SceneObject>(FastString.Make("IconContainer"));
            _imageContainer      = _content.FindById<SceneObject>(FastString.Make("ImageContainer"));
            _btnName             = _playNowBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}
