/*
 * Popup whose Next button raises OnNextClick and whose close button is wired through
 * HandleCloseButton. The constructor uses the nodes that InitializeComponents looks up, so those
 * fields must already be set when its body runs.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Friends.UI.V3
{
    [SceneResource("Popups/sceneInviteYourFriends@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class InviteYourFriendsPopup : PopupV3<Unit>
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event never needs a null check.
        /// </summary>
        public event Action OnNextClick = () => { };

        protected ButtonNode _nextBtn;
        protected ButtonNode _closeBtn;
        protected AbstractTextRendererNode _btnName;

        public InviteYourFriendsPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            HandleCloseButton(_closeBtn);
            _btnName.Text = AppResources.Popups_btnName_Next;

            // Kept in a local so that the DisposableSource passed to AddOwnership can detach this
            // same delegate.
            Action onNextClicked = () => OnNextClick();
            _nextBtn.Clicked += onNextClicked;
            AddOwnership(new DisposableSource(() => _nextBtn.Clicked -= onNextClicked));
        }

        protected override void InitializeComponents()
        {
            _nextBtn = _sceneObject.FindById<ButtonNode>("NextBtn");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            // The label is searched inside the Next button, so NextBtn must be found first.
            _btnName = _nextBtn.FindById<AbstractTextRendererNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
