/*
 * A side menu button control. SetData stores the feature id and title. The highlight and enabled
 * setters keep two flags and post the matching state machine event to the button. Clicks are
 * forwarded as ButtonClicked with the stored id unless the view is disabled.
 */
using System;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("Lobby/SideMenu/sceneSideMenuButton@.object")]
    public class SideMenuButtonView : UIControlV3
    {
        #region Scene Elements

        public ButtonNode _menuBtn;
        public BitmapTextNode _titleTxt;

        #endregion

        private bool _isHighlighted;
        private bool _isDisabled;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action<FeatureIcon> ButtonClicked = _ => { };

        public FeatureIcon ButtonId { get; private set; }

        public SideMenuButtonView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // The constructor body uses _menuBtn, so InitializeComponents must already have found
            // it by the time the base constructor returns.
            _menuBtn.Clicked += OnMenuButtonClicked;
            // The control takes its bounds from the button node.
            BoundingRect = _menuBtn.BoundingRect;
        }

        public void SetData(IconItem item)
        {
            ButtonId = item.IconId;
            if (_titleTxt != null)
            {
                _titleTxt.ChangeText(item.Description ?? string.Empty);
            }
        }

        public void SetHighlighted(bool isHighlighted)
        {
            _isHighlighted = isHighlighted;
            UpdateState();
        }

        public void SetEnabledState()
        {
            _isDisabled = false;
            _menuBtn.Disabled = false;
            UpdateState();
        }

        public void SetDisabledState()
        {
            _isDisabled = true;
            _menuBtn.Disabled = true;
            UpdateState();
        }

        private void OnMenuButtonClicked()
        {
            // This flag is checked as well as the node's Disabled property, so a click that still
            // arrives while disabled is dropped.
            if (!_isDisabled)
            {
                ButtonClicked(ButtonId);
            }
        }

        private void UpdateState()
        {
            // Disabled outranks highlighted. A highlighted, disabled button shows "disable", and
            // after SetEnabledState it shows "selected" again without calling SetHighlighted.
            if (_isDisabled)
            {
                MenuBtn_Disable();
            }
            else if (_isHighlighted)
            {
                MenuBtn_Selected();
            }
            else
            {
                MenuBtn_Up();
            }
        }

        #region View Methods

        public void MenuBtn_Up()
        {
            _menuBtn.PostStateMachineEvent("up");
        }

        public void MenuBtn_Selected()
        {
            _menuBtn.PostStateMachineEvent("selected");
        }

        public void MenuBtn_Disable()
        {
            _menuBtn.PostStateMachineEvent("disable");
        }

        #endregion

        protected override void InitializeComponents()
        {
            _menuBtn = _sceneObject.FindById<ButtonNode>("MenuBtn");
            // The title is searched only under the button node; when it is absent, SetData skips
            // the text.
            _titleTxt = _menuBtn.FindById<BitmapTextNode>("TitleTxt");

            base.InitializeComponents();
        }
    }
}
