/*
 * Popup view that finds its popup, wand container, two buttons and three text nodes in the scene.
 * It forwards the buttons as UseNow and CollectOrLater events and sets the counter, timer and
 * hours texts. Regular mode shows the use-now button and no-cards mode hides it. Each mode also
 * posts a matching state event to the popup.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.ReceivePopup
{
    [SceneResource(@"ShinyWand/ReceivedPopup/sceneReceivedPopup@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandReceivedPopup : ShinyWandPopupBase, IShinyWandReceivedPopup
    {
        public ControlNode _receivedPopup;
        public ControlNode _wandContainer;
        public ButtonNode _useNowBtn;
        public ButtonNode _laterBtn;
        public BitmapTextNode _wandCounter;
        public BitmapTextNode _wandTimer;
        public BitmapTextNode _hoursTxt;

        /// <summary>
        /// Both events start with an empty handler, so raising them never throws when there are no
        /// subscribers.
        /// </summary>
        public event Action CollectOrLater = () => { };
        public event Action UseNow = () => { };

        /// <summary>
        /// Set on the first CloseWithResult and never reset, so the popup closes only once however
        /// many clicks arrive.
        /// </summary>
        private bool _closing;

        public ShinyWandReceivedPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _useNowBtn.Clicked += () => UseNow();
            _laterBtn.Clicked += () => CollectOrLater();
        }

        public void SetAmount(string count)
        {
            _wandCounter.TextRenderer.Text = count;
        }

        public void SetTime(string time)
        {
            _wandTimer.TextRenderer.Text = time;
        }

        public void SetRegularMode()
        {
            _useNowBtn.Hidden = false;
            _receivedPopup.PostStateMachineEvent("regular");
        }

        public void SetNoCardsMode()
        {
            _useNowBtn.Hidden = true;
            _receivedPopup.PostStateMachineEvent("noCards");
        }

        /// <summary>
        /// Takes a number despite its parameter name and writes it as text.
        /// </summary>
        public void SetHours(int text)
        {
            _hoursTxt.TextRenderer.Text = text.ToString();
        }

        public void Show()
        {
            _receivedPopup.PostStateMachineEvent("show");
        }

        public void CloseWithResult(ShinyWandResult result)
        {
            if (_closing)
            {
                return;
            }
            _closing = true;
            // Disabling the buttons stops further UseNow or CollectOrLater events while the hide
            // animation runs. DoClose waits for the hide task.
            _useNowBtn.Disabled = true;
            _laterBtn.Disabled = true;
            _receivedPopup.PostStateMachineEventAsync("hide")
                .Then(() => DoClose(result));
        }

        public void CollectShinyWand()
        {
            // Plays the wand container's "collect" event. This alone does not close the popup.
            _wandContainer.PostStateMachineEvent("collect");
        }

        protected override void InitializeComponents()
        {
            _receivedPopup = _sceneObject.FindById<ControlNode>("receivedPopup");
            _wandContainer = _receivedPopup.FindById<ControlNode>("wandContainer");
            _useNowBtn = _receivedPopup.FindById<ButtonNode>("useNowBtn");
            _laterBtn = _receivedPopup.FindById<ButtonNode>("laterBtn");
            _wandCounter = _receivedPopup.FindById<BitmapTextNode>("wandCounter");
            _wandTimer = _receivedPopup.FindById<BitmapTextNode>("wandTimer");
            _hoursTxt = _receivedPopup.FindById<BitmapTextNode>("hoursTxt");
            base.InitializeComponents();
        }
    }
}
