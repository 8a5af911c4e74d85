/*
 * Drives the side menu. A tap on the open button reports the current open flag, and the caller
 * responds by awaiting OpenSideMenuAsync or CloseSideMenuAsync. Those methods set the flag, dim or
 * undim the screen through an optional fade layer, and send a named event to the container's state
 * machine. Menu buttons passed in are stacked vertically. A click on any of them highlights only
 * that button and then raises SideMenuButtonClicked with its id. The fade layer exists only after
 * SetFadeContainer, so the open, close and child-removal paths guard it for null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.CommonViews.Items;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    [SceneResource("Lobby/SideMenu/sceneSideMenu@.object")]
    public class SideMenuView : UIControlV3, ISideMenuView
    {
        /// <summary>
        /// Holds the nodes handed out through IgnoredObjectsForTouchHook: the open button and the
        /// background container, fixed at construction.
        /// </summary>
        private readonly List<AbstractNode> _ignoredObjectsForTouchHook;
        private readonly List<SideMenuButtonView> _menuButtons;
        /// <summary>
        /// Null until SetFadeContainer is called, then created over the container given there.
        /// </summary>
        private FadeLayer _fade;
        private const float FadeValue = 0.5f;
        private const float FadeDurationMs = 300;
        /// <summary>
        /// Set by OpenSideMenuAsync and cleared by CloseSideMenuAsync; tap handling only reports it
        /// and never flips it.
        /// </summary>
        private bool _isOpened;

        public ControlNode _sideMenuContainer;
        public WidgetNode _bgContainer;
        public ButtonNode _openBtn;
        public ContainerNode _btnContainer;

        public event Action<bool> SideMenuClicked = _ => { };
        public event Action<FeatureIcon> SideMenuButtonClicked = _ => { };

        /// <summary>
        /// ToArray returns a new array on each call, so callers cannot change the stored list.
        /// </summary>
        public AbstractNode[] IgnoredObjectsForTouchHook => _ignoredObjectsForTouchHook.ToArray();

        public SideMenuView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // _openBtn and _bgContainer are read in this body, so InitializeComponents must
            // already have looked them up before it runs.
            _ignoredObjectsForTouchHook = new List<AbstractNode>();
            _ignoredObjectsForTouchHook.Add(_openBtn);
            _ignoredObjectsForTouchHook.Add(_bgContainer);

            _menuButtons = new List<SideMenuButtonView>();

            _openBtn.TouchEvent += (node, touchEvent) =>
            {
                touchEvent.FilterEvent<TapEvent>(HandleOpenButtonClick);
            };
        }

        /// <summary>
        /// Passes the flag as it stands before the tap; nothing here changes _isOpened, so the
        /// listener decides whether to open or close.
        /// </summary>
        private void HandleOpenButtonClick()
        {
            SideMenuClicked(_isOpened);
        }

        public void SetFadeContainer(ContainerNode container)
        {
            _fade = new FadeLayer(Game, container);
        }

        /// <summary>
        /// Appends each button to the container and to the tracked list, wires its click, and
        /// places it below the previous one. offset is the running sum of heights from this call
        /// only: heights 80, 80 and 100 give PositionY values of 0, 80 and 160.
        /// </summary>
        public void SetMenuButtons(SideMenuButtonView[] buttonContainers)
        {
            var offset = 0;

            foreach (var button in buttonContainers)
            {
                _btnContainer.AddChild(button);
                _menuButtons.Add(button);
                // Highlighting happens before the event is raised, so listeners see the new
                // highlight already applied.
                button.ButtonClicked += buttonId =>
                {
                    SetHighlightedButton(buttonId);
                    SideMenuButtonClicked(buttonId);
                };

                button.TransformModel.PositionY = offset;

                offset += button.BoundingRect.Height;
            }
        }

        /// <summary>
        /// Sends the MenuCloceStatic state event and leaves _isOpened and the fade unchanged.
        /// </summary>
        public void ShowSideMenuButton()
        {
            SideMenuContainer_MenuCloceStatic();
        }

        /// <summary>
        /// Sends the MenuHide state event and, like ShowSideMenuButton, leaves _isOpened and the
        /// fade unchanged.
        /// </summary>
        public void HideSideMenuButton()
        {
            SideMenuContainer_MenuHide();
        }

        /// <summary>
        /// Highlights only the button whose ButtonId equals buttonId and clears all others; an id
        /// with no match clears every button.
        /// </summary>
        public void SetHighlightedButton(FeatureIcon buttonId)
        {
            foreach (var button in _menuButtons)
            {
                button.SetHighlighted(button.ButtonId == buttonId);
            }
        }

        /// <summary>
        /// Sets the flag first. When a fade layer exists, it starts a fade from 0 to 0.5 over 300
        /// ms. It returns the task from posting MenuOpenShow, so the caller can await the
        /// container's transition.
        /// </summary>
        public Task OpenSideMenuAsync()
        {
            _isOpened = true;
            _fade?.ShowFadeAnimated(0, FadeValue, FadeDurationMs);

            return _sideMenuContainer.PostStateMachineEventAsync("MenuOpenShow");
        }

        /// <summary>
        /// Clears the flag and removes the fade at once instead of animating it out, then returns
        /// the task from posting MenuCloseShow.
        /// </summary>
        public Task CloseSideMenuAsync()
        {
            _isOpened = false;
            _fade?.RemoveFade();

            return _sideMenuContainer.PostStateMachineEventAsync("MenuCloseShow");
        }

        /// <summary>
        /// Any child removal drops the fade before the base handling runs.
        /// </summary>
        protected override void OnChildRemoved(AbstractNode node, ComponentRemoveMode mode)
        {
            _fade?.RemoveFade();
            base.OnChildRemoved(node, mode);
        }

        /// <summary>
        /// The fade layer is released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fade.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }

        #region Auto tansition functions

        /// <summary>
        /// Each method below sends one named string event to a node's state machine without
        /// returning a task; ShowSideMenuButton and HideSideMenuButton reuse two of them.
        /// </summary>
        public void SideMenuContainer_MenuHide()
        {
            _sideMenuContainer.StateMachine.SendEvent(new ParamEvent<string>("MenuHide"));
        }
        public void SideMenuContainer_MenuCloceStatic()
        {
            _sideMenuContainer.StateMachine.SendEvent(new ParamEvent<string>("MenuCloceStatic"));
        }
        public void SideMenuContainer_MenuOpenShow()
        {
            _sideMenuContainer.StateMachine.SendEvent(new ParamEvent<string>("MenuOpenShow"));
        }
        public void SideMenuContainer_MenuOpenStatic()
        {
            _sideMenuContainer.StateMachine.SendEvent(new ParamEvent<string>("MenuOpenStatic"));
        }
        public void SideMenuContainer_MenuCloseShow()
        {
            _sideMenuContainer.StateMachine.SendEvent(new ParamEvent<string>("MenuCloseShow"));
        }
        public void OpenBtn_NoSoundHover()
        {
            _openBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        public void OpenBtn_YesSoundHover()
        {
            _openBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        public void OpenBtn_Up()
        {
            _openBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        #endregion

        /// <summary>
        /// The container is looked up from the scene first, and the other three nodes are found
        /// inside it, so the container lookup must come first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sideMenuContainer = _sceneObject.FindById<ControlNode>("SideMenuContainer");
            _bgContainer = _sideMenuContainer.FindById<WidgetNode>("BgContainer");
            _openBtn = _sideMenuContainer.FindById<ButtonNode>("OpenBtn");
            _btnContainer = _sideMenuContainer.FindById<ContainerNode>("BtnContainer");


            base.InitializeComponents();
        }
    }
}
