/*
 * Shows a settings content panel in a popup that can be closed, placing the panel inside a scroll
 * area with a separate slider for scrolling. The constructor creates the panel, wraps it in a
 * scroll area sized to the panel, and subscribes to the panel's size changes so the scrollable
 * extent follows the panel.
 */
using Evtero;
using SYDENOR.Common.UI;
using Evtero.Scene;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Utils;
using XLog;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Gifts.View;

namespace BRITEVEX.Arena.Arena.Settings
{
    [SceneResource("Popups/sceneSettings@.object", ScreenConstructor.NormalScale)]
    public class SettingsPopup : Popup<Unit>
    {
        private readonly ScrollArea _scroll;

        /// <summary>
        /// Resets the scroll content size to the panel's current size, so content that grows later
        /// can still be scrolled to its end.
        /// </summary>
        private void OnPanelSizeUpdated()
        {
            _scroll.ContentSize = Panel.Model.Size;
        }

        public SettingsPopup(SceneObject rootSceneObject, UIFactory uiFactory)
            : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            Panel = uiFactory.CreateAndInitialize<SettingsContentPanel>();
            Panel.SizeUpdated += OnPanelSizeUpdated;
            // The starting content size is the panel's size at creation. Later changes arrive
            // through OnPanelSizeUpdated.
            _scroll = new ScrollArea(Game, Panel.Model.Size);
            _scroll.AddContent(Panel);

            // The slider takes its size from the scroll bar container and is tied to _scroll.
            var slider = MvcUtils.CreateSliderForScroll(uiFactory, _scroll, _scrollBarContainer.Model.Size);
            _scrollBarContainer.AddChild(slider);

            _placeItem.AddChild(_scroll);
        }

        public SettingsContentPanel Panel { get; private set; }


        protected TextSceneObject _titleText;
        protected SceneObject _placeItem;
        protected SceneObject _scrollBarContainer;
        protected Button _closeBtn;

        protected override void InitializeComponents()
        {
            // Each child is found by its id in the popup's scene object.
            _titleText = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleText"));
            _placeItem = _sceneObject.FindById<SceneObject>(FastString.Make("PlaceItem"));
            _scrollBarContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ScrollBarContainer"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            base.InitializeComponents();
        }
    }
}
