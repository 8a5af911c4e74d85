/*
 * Popup view that finds its popup control, collect button and text nodes in the scene and raises
 * Collect when the button is clicked. It also plays "show" and "hide" state machine events on the
 * popup. Closing waits for the hide task before calling DoClose with the Close result, so the
 * popup stays until that animation ends.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.AlbumFinished
{
    [SceneResource(@"ShinyWand/AlbumFinishedPopup/sceneAlbumFinishedPopup@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandAlbumFinishedPopup : ShinyWandPopupBase, IShinyWandAlbumFinishedPopup
    {
        public ControlNode _albumFinishedPopup;
        public ButtonNode _collectBtn;
        public BitmapTextNode _coinsBalanceTxt;
        public BitmapTextNode _collectTxt;

        /// <summary>
        /// Collect starts with an empty handler, so raising it never throws when there are no
        /// subscribers.
        /// </summary>
        public event Action Collect = () => { };

        public ShinyWandAlbumFinishedPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _collectBtn.Clicked += () => Collect();
        }

        /// <summary>
        /// Returns the parent of the balance text, not the text node itself. This parent is the
        /// node the presenter animates.
        /// </summary>
        public AbstractNode CoinsNode { get { return _coinsBalanceTxt.Parent; } }

        public void Show()
        {
            _albumFinishedPopup.PostStateMachineEvent("show");
        }

        public void ClosePopup()
        {
            _albumFinishedPopup.PostStateMachineEventAsync("hide")
                .Then(() => DoClose(ShinyWandResult.Close));
        }

        protected override void InitializeComponents()
        {
            _albumFinishedPopup = _sceneObject.FindById<ControlNode>("albumFinishedPopup");
            _collectBtn = _albumFinishedPopup.FindById<ButtonNode>("collectBtn");
            _coinsBalanceTxt = _albumFinishedPopup.FindById<BitmapTextNode>("coinsBalanceTxt");
            _collectTxt = _collectBtn.FindById<BitmapTextNode>("collectTxt");
            base.InitializeComponents();
        }
    }
}
