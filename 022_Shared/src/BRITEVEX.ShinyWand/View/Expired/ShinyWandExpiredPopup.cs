/*
 * Popup view that finds its popup, description container, description text and two buttons in the
 * scene. It lets the presenter set the description and plays "show" and "hide" state machine
 * events. Both the OK and close buttons close the popup with the Close result.
 */
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.Expired
{
    [SceneResource(@"ShinyWand/ExpiredPopup/sceneExpiredPopup@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandExpiredPopup : ShinyWandPopupBase, IShinyWandExpiredPopup
    {
        public ControlNode _expiredPopup;
        public ContainerNode _descriptionTexts;
        public MultilineBitmapTextNode _descriptionTxt;
        public ButtonNode _okBtn;
        public ButtonNode _closeBtn;

        public ShinyWandExpiredPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _okBtn.Clicked += () => CloseWithResult(ShinyWandResult.Close);
            _closeBtn.Clicked += () => CloseWithResult(ShinyWandResult.Close);
        }

        /// <summary>
        /// Exposes the container around the description text, not the text node itself.
        /// </summary>
        public ContainerNode DescriptionTexts { get { return _descriptionTexts; } }

        /// <summary>
        /// Returns the show animation's task, so callers can await the end of the show.
        /// </summary>
        public Task Show()
        {
            return _expiredPopup.PostStateMachineEventAsync("show");
        }

        public void SetDescription(string text)
        {
            _descriptionTxt.TextBlockRenderer.Text = text;
        }

        public void CloseWithResult(ShinyWandResult result)
        {
            // Both buttons are disabled before the hide animation starts, so further clicks are
            // ignored. DoClose runs only after the hide task completes and passes on the chosen
            // result.
            _okBtn.Disabled = true;
            _closeBtn.Disabled = true;
            _expiredPopup.PostStateMachineEventAsync("hide")
                .Then(() => DoClose(result));
        }

        protected override void InitializeComponents()
        {
            _expiredPopup = _sceneObject.FindById<ControlNode>("expiredPopup");
            _descriptionTexts = _expiredPopup.FindById<ContainerNode>("descriptionTexts");
            _descriptionTxt = _descriptionTexts.FindById<MultilineBitmapTextNode>("descriptionTxt");
            _okBtn = _expiredPopup.FindById<ButtonNode>("okBtn");
            _closeBtn = _expiredPopup.FindById<ButtonNode>("closeBtn");
            base.InitializeComponents();
        }
    }
}
