/*
 * Shows a popup for an unlocked machine whose result tells the caller where to go next.
 * InitializeComponents binds the buttons, the icon containers and the play-button label by id. The
 * constructor then wires play-now and back-to-lobby to their MachineUnlockedPopupDestination
 * values and labels the play button. Callers set CanPlayNow and SetIcons before showing the popup.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.UI.Popups.MachineUnlocked
{
    [SceneResource("Popups/SlotPopups/sceneMachineUnlockedPopup@.object", ScreenConstructor.SimpleControl)]
    public class MachineUnlockedPopup : Popup<MachineUnlockedPopupDestination>
    {
        protected Button _playNowBtn;
        protected Button _backToLobbyBtn;
        protected Button _closeBtn;
        protected SceneObject _icon1;
        protected SceneObject _icon2;
        protected TextSceneObject _btnName;

        /// <summary>
        /// The fields are used without null checks, so the scene must contain PlayNowBtn with its
        /// BtnName label and BackToLobbyBtn, and InitializeComponents must already have run.
        /// </summary>
        public MachineUnlockedPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _playNowBtn.Clicked += () => DoClose(MachineUnlockedPopupDestination.PlayNow);
            _backToLobbyBtn.Clicked += () => DoClose(MachineUnlockedPopupDestination.BackToLobby);
            _btnName.Text = AppResources.Popups_btnName_PlayNow;
        }

        public bool CanPlayNow
        {
            set { _playNowBtn.Visible = value; }
        }

        public void SetIcons(SpriteFrameSheet icon1, SpriteFrameSheet icon2)
        {
            AddIcon(_icon1, icon1);
            AddIcon(_icon2, icon2);
            // The second container is hidden when no second sheet is given; the first stays
            // visible even without a sheet.
            _icon2.Visible = icon2 != null;
        }

        /// <summary>
        /// Each call adds a new sprite sized to the container, so calling SetIcons twice stacks
        /// sprites; a null sheet adds nothing.
        /// </summary>
        private void AddIcon(SceneObject container, SpriteFrameSheet sheet)
        {
            if (sheet == null)
                return;

            var icon = new SpriteSceneObject(Game, ContentManager);
            icon.NormalSprite.SpriteFrameSheet = sheet;
            icon.NormalSprite.DimensionSource = DimensionSource.Size;
            icon.Model.Size = container.Model.Size;
            container.AddChild(icon);
        }

        protected override void InitializeComponents()
        {
            _playNowBtn = _sceneObject.FindById<Button>(FastString.Make("PlayNowBtn"));
            _backToLobbyBtn = _sceneObject.FindById<Button>(FastString.Make("BackToLobbyBtn"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _icon1 = _sceneObject.FindById<SceneObject>(FastString.Make("Icon1"));
            _icon2 = _sceneObject.FindById<SceneObject>(FastString.Make("Icon2"));
            _btnName = _playNowBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
