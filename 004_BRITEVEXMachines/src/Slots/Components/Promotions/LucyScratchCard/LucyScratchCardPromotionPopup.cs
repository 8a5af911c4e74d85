/*
 * Popup that shows the scratch-card win and the bet-times-multiplier formula, and closes with
 * Share or Close depending on the share checkbox. Its nodes are looked up by scene id in
 * InitializeComponents.
 */
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using ContentSystem.Scenes;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
    [SceneResource("MachinePromotions/LucyScratchCard/Popup/scene.object", ScreenConstructor.RootAndContentManager, SceneVersion.One)]
    public class LucyScratchCardPromotionPopup : PopupV3<SharingPopupResult>
    {
        #region Nodes

        /// <summary>
        /// Filled by id lookup in InitializeComponents; the field names match the scene ids without
        /// the leading underscore.
        /// </summary>
        public CheckBoxNode _share;
        public ButtonNode _back_to_game;
        public BitmapTextNode _formula_text;
        public BitmapTextNode _win_text;

        #endregion

        public LucyScratchCardPromotionPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            // This needs _back_to_game to be set when the constructor body runs. On click, a
            // checked box closes with Share, and an unchecked one with Close.
            _back_to_game.Clicked += () => DoClose(_share.Checked ? SharingPopupResult.Share : SharingPopupResult.Close);
        }

        /// <summary>
        /// Sets the total win and a "bet x multiplier" line, for example a bet of 1000 with
        /// multiplier 5, and returns the popup for chaining.
        /// </summary>
        public LucyScratchCardPromotionPopup WithPointsWin(LucyScratchCardPromotionMiniGameResult gameResult)
        {
            _win_text.TextLineRenderer.Text = gameResult.TotalWin.ToCommaSeparatedStringWithFractional();
            _formula_text.TextLineRenderer.Text = string.Format("{0} x {1}", gameResult.TotalBet.ToCommaSeparatedStringWithFractional(), gameResult.Multiplier);
            return this;
        }

        /// <summary>
        /// Simulates releasing the share checkbox by sending an "up" event to its state machine.
        /// </summary>
        public void Share_Up()
        {
            _share.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Back_to_game_Up()
        {
            _back_to_game.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            _share = _sceneObject.FindById<CheckBoxNode>("share");
            _back_to_game = _sceneObject.FindById<ButtonNode>("back_to_game");
            _formula_text = _sceneObject.FindById<BitmapTextNode>("formula_text");
            _win_text = _sceneObject.FindById<BitmapTextNode>("win_text");
        
            // The base initialization runs after the popup's own nodes are found.
            base.InitializeComponents();
        }
    }
}
