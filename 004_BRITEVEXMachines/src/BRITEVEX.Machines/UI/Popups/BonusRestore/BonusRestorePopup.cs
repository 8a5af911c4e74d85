using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    /// <summary>
    /// Offers to go back to a bonus game left unfinished: the play button closes it completed (restore the bonus),
    /// the close button or back cancels it (the bonus is ignored). The older view of GenericBonusRestorePopup.
    /// </summary>
    [SceneResource("Popups/sceneBonusRestore@.object", ScreenConstructor.GameScreen)]
    public partial class BonusRestorePopup : Popup<Evtero.Unit>
    {
        protected Evtero.SceneV2.Widgets.Button _playBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;

        public BonusRestorePopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _playBtn.Clicked += () => { this.DoClose(Evtero.Unit.Nothing); };

            HandleCloseButton(_closeBtn);
        }

        protected override void InitializeComponents()
        {
            this._playBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("PlayBtn"));
            this._closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            base.InitializeComponents();
        }
    }
}
