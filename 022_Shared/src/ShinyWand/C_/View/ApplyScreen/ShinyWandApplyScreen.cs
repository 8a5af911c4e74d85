/*
 * A popup view built from a V3 scene that a presenter drives by method calls. It places card views
 * into numbered card slots, swaps logo and background images, sets a progress bar and its text,
 * and moves and animates a wand pointer. It also posts named state-machine events to the header
 * icon, the arrow buttons, the back button, the indication container and the wand container.
 * InitializeComponents fills the node fields by id, and every other member works through those
 * fields. Stacking against the fade is done by draw order, placing a card or arrow one step below
 * or above the faded background container.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Effects;
using Evtero.Scene.V3.Widgets;
using Oibs;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.ShinyWand.View.ApplyScreen.Header;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.View.ApplyScreen.Wand;
using BRITEVEX.ShinyWand.View.Indication;

namespace BRITEVEX.ShinyWand.View.ApplyScreen
{
    /// <summary>
    /// Ties the view to this scene file, so every id looked up in InitializeComponents must exist
    /// in that scene.
    /// </summary>
    [SceneResource("ShinyWand/ApplyScreen/sceneSCAlbumSet@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandApplyScreen : ShinyWandPopupBase,
        IShinyWandApplyScreen,
        IShinyWandApplyScreenHeader,
        IPresenterView,
        IShinyWandView,
        IShinyWandIndication
    {
        /// <summary>
        /// The constructor body reads _indicationContainer, _backBtn and both arrow fields, so
        /// these must already be resolved by the time it runs. It starts the indication in its idle
        /// state, and the two arrow clicks become ChangePage(Left) and ChangePage(Right).
        /// </summary>
        public ShinyWandApplyScreen(ContainerNode node, IHierarchicContentManager contentManager) : base(node,
            contentManager)
        {
            IndicationContainer_IdleIndication();

            HandleCloseButton(_backBtn, ShinyWandResult.Close);

            _arrowBtnBackSet.Clicked += () => ChangePage(ShinyWandPageDirection.Left);
            _arrowBtnNextSet.Clicked += () => ChangePage(ShinyWandPageDirection.Right);
        }

        /// <summary>
        /// Format for card slot ids: index 3 becomes "card_3", which matches the card_0 to card_9
        /// ids resolved in InitializeComponents.
        /// </summary>
        public const string CardContainerTemplate = "card_{0}";
        
        /// <summary>
        /// Starts with an empty handler, so raising it from an arrow click never needs a null check
        /// even when no presenter has subscribed.
        /// </summary>
        public event Action<ShinyWandPageDirection> ChangePage = a => { };
        
        /// <summary>
        /// Adds the card view under the slot found by GetCardByIndex, so the index must name an
        /// existing "card_N" slot.
        /// </summary>
        public void AddCard(int index, AbstractNode cardView)
        {
            GetCardByIndex(index).AddChild(cardView);
        }

        /// <summary>
        /// Moves the whole slot one draw order below or above the fade layer instead of changing
        /// its alpha. With the fade container at 10, a faded card gets 9 and sits under the fade,
        /// and an unfaded one gets 11.
        /// </summary>
        public void ChangeCardFade(int index, bool isFaded)
        {
            var drawOrder = isFaded
                ? _fadedBackgroundContainer.DrawOrder - 1
                : _fadedBackgroundContainer.DrawOrder + 1;
            GetCardByIndex(index).DrawOrder = drawOrder;
        }
        
        /// <summary>
        /// Clears the container before adding, so repeated calls replace the logo rather than
        /// stacking images. DontModifyParent is passed to the removal.
        /// </summary>
        public void SetLogo(ImageStreamNode logo)
        {
            _logoContainer.RemoveAllChildren(ComponentRemoveMode.DontModifyParent);
            _logoContainer.AddChild(logo);
        }

        public void ShowFade()
        {
            FadedBackgroundContainer_ActiveFadedBackground();
        }
        
        /// <summary>
        /// Same replace-by-clearing pattern as SetLogo, applied to the background holder.
        /// </summary>
        public void SetBackground(ImageStreamNode bg)
        {
            _backgroundHolder.RemoveAllChildren(ComponentRemoveMode.DontModifyParent);
            _backgroundHolder.AddChild(bg);
        }
        
        public void SetCloseButtonDisableState(bool value)
        {
            _backBtn.Disabled = value;
        }

        /// <summary>
        /// A disabled arrow is also sunk one draw order under the fade layer, and an enabled one is
        /// lifted above it. The right arrow below follows the same rule.
        /// </summary>
        public void SetLeftArrowDisableState(bool value)
        {
            var drawOrder = _fadedBackgroundContainer.DrawOrder + (value ? -1 : 1);
            _arrowBtnBackSet.DrawOrder = drawOrder;
            _arrowBtnBackSet.Disabled = value;
        }

        public void SetRightArrowDisableState(bool value)
        {
            var drawOrder = _fadedBackgroundContainer.DrawOrder + (value ? -1 : 1);
            _arrowBtnNextSet.DrawOrder = drawOrder;
            _arrowBtnNextSet.Disabled = value;
        }

        /// <summary>
        /// Looks the slot up by id on every call instead of using the _card_N fields.
        /// </summary>
        private ContainerNode GetCardByIndex(int index)
        {
            return _setDialog.FindById<ContainerNode>(string.Format(CardContainerTemplate, index));
        }

        /// <summary>
        /// The value is placed between a 0 and a 1f bound, so callers pass a fraction, for example
        /// 0.5 for half full.
        /// </summary>
        public void SetProgress(float progress)
        {
            _progressBar.Numeric.SetValues(0,progress,1f);
        }

        public void SetProgressText(string progressText)
        {
            _progressTxt.TextRenderer.Text = progressText;
        }
        
        public void ShowWand()
        {
            WandContainer_WandShow();
        }

        public void HideWand()
        {
            WandContainer_Hide();
        }

        public void UpWand()
        {
            WandContainer_Up();
        }

        public void DownWand()
        {
            WandContainer_Down();
        }

        /// <summary>
        /// The pointer point goes through the parent's CalculateWorldToLocal because
        /// TransformModel.Position is read in the parent's space. Without the conversion, the wand
        /// would drift whenever the parent is offset or scaled.
        /// </summary>
        public void ChangeWandPosition(Point pointerPosition)
        {
            _wandContainer.TransformModel.Position = _wandContainer.Parent.CalculateWorldToLocal(new Vector2D(pointerPosition));
        }

        public void SetAmount(string count)
        {
            _wandCounter.TextRenderer.Text = count;
        }

        public void SetTime(string time)
        { 
            _wandTimer.TextRenderer.Text = time;
        }

        /// <summary>
        /// From here on, each method posts a fixed event name. The names must match the state
        /// machines defined on these nodes in the scene.
        /// </summary>
        public void HeaderIcon_Default()
        {
            _headerIcon.PostStateMachineEvent("default");
        }

        public void HeaderIcon_StartAnim()
        {
            _headerIcon.PostStateMachineEvent("startAnim");
        }

        public void FadedBackgroundContainer_EmptyFadedBackground()
        {
            _fadedBackgroundContainer.PostStateMachineEvent("emptyFadedBackground");
        }

        public void FadedBackgroundContainer_ActiveFadedBackground()
        {
            _fadedBackgroundContainer.PostStateMachineEvent("activeFadedBackground");
        }

        public void ArrowBtnBackSet_NoSoundHover()
        {
            _arrowBtnBackSet.PostStateMachineEvent("noSoundHover");
        }

        public void ArrowBtnBackSet_YesSoundHover()
        {
            _arrowBtnBackSet.PostStateMachineEvent("yesSoundHover");
        }

        public void ArrowBtnBackSet_Up()
        {
            _arrowBtnBackSet.PostStateMachineEvent("up");
        }

        public void ArrowBtnNextSet_NoSoundHover()
        {
            _arrowBtnNextSet.PostStateMachineEvent("noSoundHover");
        }

        public void ArrowBtnNextSet_YesSoundHover()
        {
            _arrowBtnNextSet.PostStateMachineEvent("yesSoundHover");
        }

        public void ArrowBtnNextSet_Up()
        {
            _arrowBtnNextSet.PostStateMachineEvent("up");
        }

        public void BackBtn_NoSoundHover()
        {
            _backBtn.PostStateMachineEvent("noSoundHover");
        }

        public void BackBtn_YesSoundHover()
        {
            _backBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void BackBtn_Up()
        {
            _backBtn.PostStateMachineEvent("up");
        }

        public void IndicationContainer_EmptyIndication()
        {
            _indicationContainer.PostStateMachineEvent("emptyIndication");
        }
        
        public void IndicationContainer_IdleIndication()
        {
            _indicationContainer.PostStateMachineEvent("idleIndication");
        }

        public void WandContainer_Default()
        {
            _wandContainer.PostStateMachineEvent("default");
        }
        public void WandContainer_WandShow()
        {
            _wandContainer.PostStateMachineEvent("wandShow");
        }

        public void WandContainer_Static()
        {
            _wandContainer.PostStateMachineEvent("static");
        }

        public void WandContainer_Down()
        {
            _wandContainer.PostStateMachineEvent("down");
        }

        public void WandContainer_Up()
        {
            _wandContainer.PostStateMachineEvent("up");
        }

        public void WandContainer_Hide()
        {
            _wandContainer.PostStateMachineEvent("hide");
        }
        
        /// <summary>
        /// Parents are resolved before their children, because nested lookups search beneath them.
        /// _setDialog comes before the card slots and buttons, and _progressBar comes before
        /// _progressTxt. Reordering would search a null parent.
        /// </summary>
        protected override void InitializeComponents()
        {
            _setDialog = _sceneObject.FindById<ContainerNode>("SetDialog");
            _indicationContainer = _sceneObject.FindById<ControlNode>("indicationContainer");
            _wandContainer = _sceneObject.FindById<ControlNode>("wandContainer");
            _backgroundHolder = _setDialog.FindById<ContainerNode>("BackgroundHolder");
            _headerIcon = _setDialog.FindById<ControlNode>("headerIcon");
            _card_0 = _setDialog.FindById<ContainerNode>("card_0");
            _card_1 = _setDialog.FindById<ContainerNode>("card_1");
            _card_2 = _setDialog.FindById<ContainerNode>("card_2");
            _card_3 = _setDialog.FindById<ContainerNode>("card_3");
            _card_4 = _setDialog.FindById<ContainerNode>("card_4");
            _card_5 = _setDialog.FindById<ContainerNode>("card_5");
            _card_6 = _setDialog.FindById<ContainerNode>("card_6");
            _card_7 = _setDialog.FindById<ContainerNode>("card_7");
            _card_8 = _setDialog.FindById<ContainerNode>("card_8");
            _card_9 = _setDialog.FindById<ContainerNode>("card_9");
            _fadedBackgroundContainer = _setDialog.FindById<ControlNode>("fadedBackgroundContainer");
            _arrowBtnBackSet = _setDialog.FindById<ButtonNode>("ArrowBtnBackSet");
            _arrowBtnNextSet = _setDialog.FindById<ButtonNode>("ArrowBtnNextSet");
            _backBtn = _setDialog.FindById<ButtonNode>("BackBtn");
            _wandTimer = _indicationContainer.FindById<BitmapTextNode>("wandTimer");
            _wandCounter = _indicationContainer.FindById<BitmapTextNode>("wandCounter");
            _logoContainer = _headerIcon.FindById<ContainerNode>("LogoContainer");
            _progressBar = _headerIcon.FindById<ProgressBarNode>("progressBar");
            _logoContainerUpdate = _headerIcon.FindById<ContainerNode>("LogoContainerUpdate");
            _fadedBackground = _fadedBackgroundContainer.FindById<WidgetNode>("fadedBackground");
            _progressTxt = _progressBar.FindById<BitmapTextNode>("progressTxt");

            // The base initializer runs only after every field here has been assigned.
            base.InitializeComponents();
        }
        /// <summary>
        /// Filled only by InitializeComponents. The card slot fields cover indexes 0 to 9.
        /// </summary>
        public ContainerNode _setDialog;
        public ControlNode _indicationContainer;
        public ControlNode _wandContainer;
        public ContainerNode _backgroundHolder;
        public ControlNode _headerIcon;
        public ContainerNode _card_0;
        public ContainerNode _card_1;
        public ContainerNode _card_2;
        public ContainerNode _card_3;
        public ContainerNode _card_4;
        public ContainerNode _card_5;
        public ContainerNode _card_6;
        public ContainerNode _card_7;
        public ContainerNode _card_8;
        public ContainerNode _card_9;
        public ControlNode _fadedBackgroundContainer;
        public ButtonNode _arrowBtnBackSet;
        public ButtonNode _arrowBtnNextSet;
        public ButtonNode _backBtn;
        public BitmapTextNode _wandTimer;
        public BitmapTextNode _wandCounter;
        public ContainerNode _logoContainer;
        public ProgressBarNode _progressBar;
        public ContainerNode _logoContainerUpdate;
        public WidgetNode _fadedBackground;
        public BitmapTextNode _progressTxt;
    }
}
