/*
 * Shows a popup holding one image loaded from a stream, scaled to fit the game coordinate system
 * and centred, with a square close button in its top right corner. Setting StreamImageData feeds
 * the image object, whose Loaded event either lays everything out or cancels the popup on failure.
 * The close button closes with Closed, and a tap on the image closes with Action only when
 * CloseOnTap is set. OnShowAction is called each time the popup is shown.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using System;
using System.IO;

namespace BRITEVEX.Shared.InApp.Views
{
    public class InAppPopup : Popup<InAppPopupResult>
    {
        private readonly Rectangle _coordinateSystem;
        private WebImageSceneObject _imageObject;
        private SquareCloseButton _closeBtn;

        public Action OnShowAction;
        public bool CloseOnTap;

        public InAppPopup(Game game, UIFactory uiFactory, WebImageLoader webImageLoader, ScreenController screenController) 
            : base(new SceneObject(game))
        {
            _coordinateSystem = screenController.GameCoordinateSystem;

            _imageObject = new WebImageSceneObject(game, webImageLoader) {NormalSprite = {DimensionSource = DimensionSource.Normal}};
            _imageObject.Touch += OnTap;
            _imageObject.IsTouchable = true;
            _imageObject.Loaded += OnImageLoaded;

            _closeBtn = uiFactory.CreateAndInitialize<SquareCloseButton>();
            _closeBtn.Button.Clicked += () => DoClose(InAppPopupResult.Closed);
            // Kept hidden until an image has loaded and the button has been placed.
            _closeBtn.Hidden = true;

            _imageObject.AddChild(_closeBtn);
            _sceneObject.AddChild(_imageObject);
        }

        public Stream StreamImageData
        {
            get { return _imageObject.Stream; }
            set { _imageObject.Stream = value; }
        }

        private void OnImageLoaded(bool success)
        {
            if (success)
            {
                var texture = _imageObject.SpriteFrameSheet.Texture;

                var maxAvailableWidth = _coordinateSystem.Width * 0.9f;
                var maxAvailableHeight = _coordinateSystem.Height * 0.9f;

                // Fits within 90% of each dimension while keeping the aspect ratio: on a 1000x800
                // system the limit is 900x720, so a 1800x600 texture gets scales 0.5 and 1.2, uses
                // 0.5 and ends up 900x300.
                var widthScale = maxAvailableWidth / texture.Width;
                var heightScale = maxAvailableHeight / texture.Height;

                var finalScale = Math.Min(widthScale, heightScale);

                _imageObject.Model.Size = new Size((int)(texture.Width * finalScale), (int)(texture.Height * finalScale));
                // With the origin at the image centre, the position below puts the image's centre
                // at the centre of the coordinate system.
                _imageObject.Model.Origin = new Vector2D(_imageObject.Model.Size.Width / 2f, _imageObject.Model.Size.Height / 2f);

                _imageObject.Model.Position = new Vector2D(_coordinateSystem.Left + _coordinateSystem.Width / 2f,
                    _coordinateSystem.Top + _coordinateSystem.Height / 2f);

                _imageObject.TouchableArea = new Rectangle(0, 0, _imageObject.Model.Size.Width, _imageObject.Model.Size.Height);

                // The button is a child of the image, so this places it against the image's own
                // size, offset by half the button's size from the image's right and top edges.
                _closeBtn.Model.Position = new Vector2D(_imageObject.Model.Size.Width - _closeBtn.Model.Size.Width / 2,
                    _closeBtn.Model.Size.Height / 2f);

                _closeBtn.Hidden = false;
            }
            else
            {
                Cancel();
            }
        }

        public override void OnShow()
        {
            OnShowAction();
        }

        private void OnTap(SceneObject sceneObject, Touch touch)
        {
            if (CloseOnTap) DoClose(InAppPopupResult.Action);
        }
    }

    [SceneResource("Popups/LobbyPopups/sceneCloseButtonSquare.object")]
    public class SquareCloseButton : UIControl
    {
        protected Button _closeBtn; 

        public SquareCloseButton(SceneObject rootSceneObject) 
            : base(rootSceneObject)
        {
        }

        public Button Button
        {
            get { return _closeBtn; }
        }

        protected override void InitializeComponents()
        {
            // Looks up the CloseBtn child in the loaded scene before base initialization; Button
            // returns null until this has run.
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            
            base.InitializeComponents();
        }
    }
}
