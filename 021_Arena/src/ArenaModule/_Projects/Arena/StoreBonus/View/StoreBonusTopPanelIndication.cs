/*
 * Binds the store bonus indicator scene. It looks up the StoreBonus control and its two buttons,
 * and forwards a click on either button to OnIndicatorClick. Public methods drive the scene's
 * state machines by posting named events to the control or the buttons.
 */
using System;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.StoreBonus.View;
using ContentSystem.Scenes;
using Evtero.Content;

namespace BRITEVEX.Arena.StoreBonus.View
{
    [SceneResource("StoreBonus/sceneIndicatorFacelift.object", ScreenConstructor.Group, SceneVersion.V2)]
    public class StoreBonusTopPanelIndication : UIControlV3
    {
        /// <summary>
        /// Starts with an empty delegate, so invoking it with no subscribers does not fail.
        /// </summary>
        public event Action OnIndicatorClick = () => { };

        public ControlNode _storeBonus;
        public ButtonNode _normalBtn;
        public ButtonNode _promotionBtn;

        public StoreBonusTopPanelIndication(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            // These subscriptions need _normalBtn and _promotionBtn to be set already, which is
            // done in InitializeComponents.
            _normalBtn.Clicked += () => { OnIndicatorClick(); };
            _promotionBtn.Clicked += () => { OnIndicatorClick(); };
        }

        public void StoreBonus_HideStoreBonus()
        {
            // Each event name has to match a state name in the scene's state machine.
            _storeBonus.PostStateMachineEvent("HideStoreBonus");
        }

        public void StoreBonus_ShowStoreBonusNormal()
        {
            _storeBonus.PostStateMachineEvent("ShowStoreBonusNormal");
        }

        public void StoreBonus_ShowStoreBonusPromotion()
        {
            _storeBonus.PostStateMachineEvent("ShowStoreBonusPromotion");
        }

        public void NormalBtn_Up()
        {
            _normalBtn.PostStateMachineEvent("up");
        }

        public void NormalBtn_OpenButton()
        {
            _normalBtn.PostStateMachineEvent("OpenButton");
        }

        public void PromotionBtn_Up()
        {
            _promotionBtn.PostStateMachineEvent("up");
        }

        public void PromotionBtn_OpenButton()
        {
            _promotionBtn.PostStateMachineEvent("OpenButton");
        }

        #region RenvatraUIBase impl

        protected override void InitializeComponents()
        {
            _storeBonus = _sceneObject.FindById<ControlNode>("StoreBonus");
            // The buttons are looked up inside the StoreBonus node, so they must be its
            // descendants in the scene.
            _normalBtn = _storeBonus.FindById<ButtonNode>("NormalBtn");
            _promotionBtn = _storeBonus.FindById<ButtonNode>("PromotionBtn");

            // The base call comes after the fields are assigned.
            base.InitializeComponents();
        }
        #endregion
    }
}
