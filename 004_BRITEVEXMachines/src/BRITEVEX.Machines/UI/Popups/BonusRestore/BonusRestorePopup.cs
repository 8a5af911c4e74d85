/*
 * Binds the bonus-restore popup to its scene. InitializeComponents looks up the play and close
 * buttons by id, and a play click closes the popup with a value.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    [SceneResource("Popups/sceneBonusRestore@.object", ScreenConstructor.GameScreen)]
    public partial class BonusRestorePopup : Popup<Evtero.Unit>
    {
        protected Evtero.SceneV2.Widgets.Button _playBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;

        public BonusRestorePopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            // _playBtn is assigned only in InitializeComponents, so this body expects that
            // override to have run during base construction.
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
