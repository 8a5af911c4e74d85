/*
 * Sharing popup loaded from its scene resource that shows a points win. It closes with Confirm
 * when the share box is checked and Cancel otherwise.
 */
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Tournamania.Views;


namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    [SceneResource("MachinePromotions/LucyOnReels/Popup/scene.object")]
    public class LucyOnReelsPromotionPopup : Popup<SharingPopupResult>
    {
        protected TextSceneObject _win_text;
        protected Button _back_to_game;
        protected CheckBox _share;
        
        public LucyOnReelsPromotionPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // The share checkbox is read at click time, not when the popup opens.
            _back_to_game.Clicked += () => DoClose(_share.Down ? SharingPopupResult.Confirm : SharingPopupResult.Cancel);
        }

        /// <summary>
        /// Returns the popup itself so it can be chained after CreateAndInitialize.
        /// </summary>
        public LucyOnReelsPromotionPopup WithPointsWin(double totalWin)
        {
            var totalWinText = totalWin.ToCommaSeparatedStringWithFractional();
            _win_text.Text = totalWinText;
            
            return this;
        }
        
        protected override void InitializeComponents()
        {
            // Controls are looked up by id before the base initialization runs.
            _win_text = _sceneObject.FindById<TextSceneObject>(FastString.Make("win_text"));
            _back_to_game = _sceneObject.FindById<Button>(FastString.Make("back_to_game"));
            _share = _sceneObject.FindById<CheckBox>(FastString.Make("share"));
            
            base.InitializeComponents();
        }
    }
}
