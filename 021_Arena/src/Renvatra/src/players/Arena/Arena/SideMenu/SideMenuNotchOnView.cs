/*
 * Shows the side menu on screens with a notch. It shifts the menu container right by the notch's
 * left width, stacks the given buttons vertically and drives the open and close animations through
 * the container's state machine. A presenter supplies the buttons and a fade container and listens
 * to SideMenuClicked and SideMenuButtonClicked. The view keeps _isOpened so that a tap on the open
 * button reports whether the menu was already open. Opening fades in a layer over the fade
 * container, and closing, removing a child or disposing removes it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Screen.Notch;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.CommonViews.Items;
using XLog;
using Logger = XLog.Logger;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    [SceneResource("Lobby/SideMenu/sceneSideMenuNotchOn.object", ScreenConstructor.Independent, Hierarchy = SceneVersion.Base)]
    public class SideMenuNotchOnView: UIControlV3, ISideMenuView
    {
        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// </summary>
        public event Action<bool> SideMenuClicked = _ => { };
        public event Action<FeatureIcon> SideMenuButtonClicked = _ => { };
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SideMenuNotchOnView));

        /// <summary>
        /// These are the nodes handed to the presenter's touch hook as exceptions: the open button
        /// and the menu background. The list is built in the constructor, so it holds whatever
        /// those fields reference at that time.
        /// </summary>
        private readonly List<AbstractNode> _ignoredObjectsForTouchHook;
        private readonly List<SideMenuButtonView> _menuButtons;
        
        /// <summary>
        /// On opening, the fade animates from 0 to 0.5 over 300 ms.
        /// </summary>
        private const float FadeValue = 0.5f;
        private const float FadeDurationMs = 300f;

        /// <summary>
        /// This is set true by OpenSideMenuAsync and false by CloseSideMenuAsync, and it is passed
        /// out when the open button is tapped.
        /// </summary>
        private bool _isOpened;

        /// <summary>
        /// ToArray builds a new array on each call, so callers cannot change the list.
        /// </summary>
        public AbstractNode[] IgnoredObjectsForTouchHook => _ignoredObjectsForTouchHook.ToArray();

        #pragma warning disable 0169
        #pragma warning disable 8632

        private FadeLayer _fade;

        public ControlNode _sideMenuContainer;
        public WidgetNode _bgContainer;
        public ContainerNode _btnContainer;
        public ButtonNode _openBtn;

        #pragma warning restore 0169
        #pragma warning restore 8632
        
		/// <summary>
		/// The constructor reads _openBtn, _bgContainer and _sideMenuContainer, so
		/// InitializeComponents must already have run. The menu's X is the landscape coordinate
		/// system's X plus the notch's left width; for example, 0 + 44 puts the menu at 44, clear
		/// of the notch.
		/// </summary>
		public SideMenuNotchOnView(ContainerNode rootNode, IHierarchicContentManager contentManager, IScreenNotch screenNotch, ScreenSettings screenSettings) : base(rootNode, contentManager)
		{
            _ignoredObjectsForTouchHook = new List<AbstractNode>
            {
                _openBtn,
                _bgContainer
            };

            _menuButtons = new List<SideMenuButtonView>();
            
            // Only tap events reach HandleOpenButtonClick; other touch events on the button are
            // filtered out.
            _openBtn.TouchEvent += (node, touchEvent) => touchEvent.FilterEvent<TapEvent>(HandleOpenButtonClick);

            _sideMenuContainer.TransformModel.PositionX = screenSettings.LandscapeCoordinateSystem.X + screenNotch.GetNotchLeftWidth();
        }
        
        /// <summary>
        /// Until this is called, _fade is null and the null-conditional fade calls below do
        /// nothing.
        /// </summary>
        public void SetFadeContainer(ContainerNode container) => _fade = new FadeLayer(Game, container);

        /// <summary>
        /// Buttons are laid out from top to bottom, each at a Y equal to the summed heights of the
        /// buttons before it; for example, heights 80, 80 and 100 give Y values of 0, 80 and 160.
        /// The offset restarts at 0 on every call. A click highlights that button and then raises
        /// SideMenuButtonClicked.
        /// </summary>
        public void SetMenuButtons(SideMenuButtonView[] buttonContainers)
        {
            var offset = 0;
            foreach (var button in buttonContainers)
            {
                _btnContainer.AddChild(button);
                _menuButtons.Add(button);
                button.ButtonClicked += buttonId =>
                {
                    SetHighlightedButton(buttonId);
                    SideMenuButtonClicked(buttonId);
                };
                button.TransformModel.PositionY = offset;
                offset += button.BoundingRect.Height;
            }
        }

        public void ShowSideMenuButton() => SideMenuContainer_MenuCloceStatic();

        public void HideSideMenuButton() => SideMenuContainer_MenuHide();
        
        /// <summary>
        /// Highlighting is turned on for every button whose ButtonId equals buttonId and off for
        /// all others.
        /// </summary>
        public void SetHighlightedButton(FeatureIcon buttonId)
        {
            foreach (var menuButton in _menuButtons) menuButton.SetHighlighted(menuButton.ButtonId == buttonId);
        }

        /// <summary>
        /// _isOpened is set before the animation finishes, so a tap during opening already reports
        /// the menu as open. The returned task is the one from the state-machine event.
        /// </summary>
        public Task OpenSideMenuAsync()
        {
            _isOpened = true;
            _fade?.ShowFadeAnimated(0, FadeValue, FadeDurationMs);
            return _sideMenuContainer.PostStateMachineEventAsync("MenuOpenShow");
        }

        /// <summary>
        /// The fade is removed at once, while the returned task follows the closing animation.
        /// </summary>
        public Task CloseSideMenuAsync()
        {
            _isOpened = false;
            _fade?.RemoveFade();
            return _sideMenuContainer.PostStateMachineEventAsync("MenuCloseShow");
        }
        
        /// <summary>
        /// Removing any child drops the fade layer, not only removing the menu.
        /// </summary>
        protected override void OnChildRemoved(AbstractNode node, Evtero.Components.ComponentRemoveMode mode)
        {
            _fade?.RemoveFade();
            base.OnChildRemoved(node, mode);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fade.DisposeIfNotNull();
            }
            base.Dispose(disposing);
        }
        
        private void HandleOpenButtonClick() => SideMenuClicked(_isOpened);

        /// <summary>
        /// The background, button container and open button are searched inside SideMenuContainer,
        /// so it must be found first.
        /// </summary>
        protected override void InitializeComponents()
        {
             _sideMenuContainer = _sceneObject.FindById<ControlNode>("SideMenuContainer");
             _bgContainer = _sideMenuContainer.FindById<WidgetNode>("BgContainer");
             _btnContainer = _sideMenuContainer.FindById<ContainerNode>("BtnContainer");
             _openBtn = _sideMenuContainer.FindById<ButtonNode>("OpenBtn");
             base.InitializeComponents();
        }

        /// <summary>
        /// ShowSideMenuButton posts MenuCloceStatic and HideSideMenuButton posts MenuHide. Each
        /// string must match an event defined in the scene's state machine.
        /// </summary>
        public void SideMenuContainer_MenuHide() { _sideMenuContainer.PostStateMachineEvent("MenuHide"); }
        public void SideMenuContainer_MenuCloceStatic() { _sideMenuContainer.PostStateMachineEvent("MenuCloceStatic"); }
        public void SideMenuContainer_MenuOpenShow() { _sideMenuContainer.PostStateMachineEvent("MenuOpenShow"); }
        public void SideMenuContainer_MenuOpenStatic() { _sideMenuContainer.PostStateMachineEvent("MenuOpenStatic"); }
        public void SideMenuContainer_MenuCloseShow() { _sideMenuContainer.PostStateMachineEvent("MenuCloseShow"); }
        public void OpenBtn_NoSoundHover() { _openBtn.PostStateMachineEvent("noSoundHover"); }
        public void OpenBtn_YesSoundHover() { _openBtn.PostStateMachineEvent("yesSoundHover"); }
        public void OpenBtn_Up() { _openBtn.PostStateMachineEvent("up"); }
    }
}
