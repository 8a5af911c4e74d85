/*
 * View for the choose-for-me popup. It looks up the popup, wand, set and card-holder nodes from
 * the scene and turns clicks on the collect button into SeeInAlbumClicked. It also exposes the
 * node where card holders are parented. Show and Hide return the tasks of async state machine
 * posts, so the presenter can chain work after them. ShowWandAnimation and the
 * StateMachineCommands methods post events without waiting. ClosePopup ends the popup with
 * ShinyWandResult.Close at once, so the presenter awaits Hide before calling it.
 */
using System;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.ChooseForMe
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [SceneResource(@"ShinyWand/ChooseForMePopup/sceneChooseForMePopup@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandChooseForMePopup : ShinyWandPopupBase, IShinyWandChooseForMePopup
    {
        // Widgets
        public ControlNode _chooseForMePopup;
        /// <summary>
        /// This is the parent node in which _itemHolderRegular is looked up.
        /// </summary>
        public ControlNode _slotoCardsHoder;
        public ControlNode _wandContainer;
        public ControlNode _setContainer;
        public ContainerNode _itemHolderRegular;
        public ButtonNode _collectBtn;
        public MultilineBitmapTextNode _descriptionHaveMadeTxt;
        public BitmapTextNode _collectTxt;
        
        // Events
        public event Action SeeInAlbumClicked = () => {};
        
        // Constructor
        public ShinyWandChooseForMePopup(ContainerNode node, IHierarchicContentManager contentManager) :
            base(node, contentManager)
        {
            // The constructor body relies on _collectBtn already being set when it runs. The event
            // starts as an empty delegate, so a click with no subscriber does not throw.
            _collectBtn.Clicked += () =>
            {
                SeeInAlbumClicked();
            };
        }
        
        // Union Logic
        public ContainerNode CardsContainer { get { return _itemHolderRegular; } }
        
        public System.Threading.Tasks.Task Show()
        {
            // Returns the task of the async post, so callers can chain work after "show".
            return _chooseForMePopup.PostStateMachineEventAsync("show");
        }

        public void ShowWandAnimation()
        {
            WandContainer_Action();
        }

        public System.Threading.Tasks.Task Hide()
        {
            return _chooseForMePopup.PostStateMachineEventAsync("hide");
        }

        public void ClosePopup()
        {
            // Closes without posting "hide", unlike the compensation popup.
            DoClose(ShinyWandResult.Close);
        }

        #region StateMachineCommands

        public void ChooseForMePopup_Default()
        {
            _chooseForMePopup.PostStateMachineEvent("default");
        }

        public void ChooseForMePopup_Show()
        {
            _chooseForMePopup.PostStateMachineEvent("show");
        }
    
        public void ChooseForMePopup_Hide()
        {
            _chooseForMePopup.PostStateMachineEvent("hide");
        }

        public void WandContainer_Static()
        {
            _wandContainer.PostStateMachineEvent("static");
        }

        public void WandContainer_Action()
        {
            _wandContainer.PostStateMachineEvent("action");
        }

        public void SetContainer_EmptySet()
        {
            _setContainer.PostStateMachineEvent("emptySet");
        }

        public void SetContainer_ShowSet()
        {
            _setContainer.PostStateMachineEvent("showSet");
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
            _chooseForMePopup = _sceneObject.FindById<ControlNode>("chooseForMePopup");
            // Each lookup is scoped under a node found before it, so this order must hold:
            // _itemHolderRegular, _collectBtn and _collectTxt all depend on earlier results.
            _slotoCardsHoder = _chooseForMePopup.FindById<ControlNode>("slotoCardsHoder");
            _wandContainer = _chooseForMePopup.FindById<ControlNode>("wandContainer");
            _setContainer = _chooseForMePopup.FindById<ControlNode>("setContainer");
            _itemHolderRegular = _slotoCardsHoder.FindById<ContainerNode>("itemHolderRegular");
            _collectBtn = _setContainer.FindById<ButtonNode>("collectBtn");
            _descriptionHaveMadeTxt = _setContainer.FindById<MultilineBitmapTextNode>("descriptionHaveMadeTxt");
            _collectTxt = _collectBtn.FindById<BitmapTextNode>("collectTxt");
            base.InitializeComponents();
        }
    }
}
