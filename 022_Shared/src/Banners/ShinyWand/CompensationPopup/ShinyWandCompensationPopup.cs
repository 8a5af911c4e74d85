/*
 * View for the compensation popup. It finds the popup, collect button and text nodes in the scene
 * and raises Collect when the button is clicked. It exposes the parent of the coin balance text
 * for the presenter's text animation. Show posts "show" without waiting. ClosePopup waits for the
 * async "hide" post before closing with ShinyWandResult.Close, so the hide state runs before the
 * popup ends.
 */
using System;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.CompensationPopup
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [SceneResource(@"ShinyWand/CompensationPopup/sceneCompensationPopup@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandCompensationPopup : ShinyWandPopupBase, IShinyWandCompensationPopup
    {
        // Widgets
        public ControlNode _compensationPopup;
        public ButtonNode _collectBtn;
        /// <summary>
        /// CoinsNode returns this node's parent, not the text node itself, as the target for the
        /// count-up.
        /// </summary>
        public BitmapTextNode _coinsBalanceTxt;
        public BitmapTextNode _descriptionWandToCoinsTxt;
        public MultilineBitmapTextNode _descriptionAlreadyHaveTxt;
        public BitmapTextNode _descriptionTxt;
        public BitmapTextNode _collectTxt;

        // Events
        public event Action Collect = () => {};

        // Constructor
        public ShinyWandCompensationPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node,
            contentManager)
        {
            // Collect starts as an empty delegate, so a click before the presenter subscribes does
            // nothing instead of throwing. The presenter subscribes only after its coin count-up.
            _collectBtn.Clicked += () =>
            {
                Collect();
            };
        }

        // Union Logic
        public AbstractNode CoinsNode { get { return _coinsBalanceTxt.Parent; } }

        public void Show()
        {
            CompensationPopup_Show();
        }

        public void ClosePopup()
        {
            // DoClose runs as a continuation of the hide post, so unlike the choose-for-me popup,
            // this close waits for "hide".
            _compensationPopup.PostStateMachineEventAsync("hide")
                .Then(() => DoClose(ShinyWandResult.Close));
        }


        #region StateMachineCommands
        
        public void CompensationPopup_Default()
        {
            _compensationPopup.PostStateMachineEvent("default");
        }

        public void CompensationPopup_Show()
        {
            _compensationPopup.PostStateMachineEvent("show");
        }
    
        public void CompensationPopup_Hide()
        {
            _compensationPopup.PostStateMachineEvent("hide");
        }

        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent("up");
        }

        #endregion

        protected override void InitializeComponents()
        {
            _compensationPopup = _sceneObject.FindById<ControlNode>("compensationPopup");
            // Every node except _collectTxt is searched under _compensationPopup, which must be
            // found first. _collectTxt is searched under the button.
            _collectBtn = _compensationPopup.FindById<ButtonNode>("collectBtn");
            _coinsBalanceTxt = _compensationPopup.FindById<BitmapTextNode>("coinsBalanceTxt");
            _descriptionWandToCoinsTxt = _compensationPopup.FindById<BitmapTextNode>("descriptionWandToCoinsTxt");
            _descriptionAlreadyHaveTxt = _compensationPopup.FindById<MultilineBitmapTextNode>("descriptionAlreadyHaveTxt");
            _descriptionTxt = _compensationPopup.FindById<BitmapTextNode>("descriptionTxt");
            _collectTxt = _collectBtn.FindById<BitmapTextNode>("collectTxt");
            base.InitializeComponents();
        }
    }
}
