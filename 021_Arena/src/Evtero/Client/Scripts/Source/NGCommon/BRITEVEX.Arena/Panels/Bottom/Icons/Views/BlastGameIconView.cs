/*
 * Bottom-bar icon view for the blast game. Its logo is shown by a WebImageNode that the view
 * creates itself, and callers set its title text. The constructor forwards button clicks to
 * Clicked, disables the icon, then adds the image node under the logo container. SetLobbyIcon and
 * SetLobbyName later fill the image and the title. UpdateTimer words the remaining time with the
 * plural-day nodes, and ActivateIcon enables the button and shows the timer.
 */
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SM.Localization.API.PluralText;
using SYDENOR.Common.Network;
using BRITEVEX.Tutorial.Api;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using System;
using System.IO;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneBlastItIcon.object")]
    public class BlastGameIconView : UIControlV3, IExpirableFeatureIcon
    {
        /// <summary>
        /// Handed to the WebImageNode built in InitIconNode.
        /// </summary>
        private readonly WebImageLoader _webImageLoader;

        private readonly IPluralTextResolver _pluralDayTextResolver;

        private const string PluralDayTemplate = "plural_day_{0}";

        /// <summary>
        /// Created in code rather than found in the scene, so InitializeComponents does not set it.
        /// </summary>
        private WebImageNode _imageNode;

        public ButtonNode _blastIconBtn;
        public ContainerNode _logoContainer;
        public BitmapTextNode _txtSummerBlast;
        public ContainerNode _timerContainer;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        public event Action Clicked = () => { };

        public BlastGameIconView(ContainerNode rootNode, IHierarchicContentManager contentManager,
            WebImageLoader webImageLoader,
            IPluralTextResolver textResolver) : base(rootNode, contentManager)
        {
            _webImageLoader = webImageLoader;

            // Needs _blastIconBtn to be found already by InitializeComponents. The click is
            // forwarded as Clicked.
            _blastIconBtn.Clicked += () =>
            {
                Clicked.Invoke();
            };

            DisableIcon();

            // Must run before any SetLobbyIcon call, since that method writes to _imageNode. It
            // also needs _logoContainer to be found already.
            InitIconNode();

            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }
        public void UpdateTimer(TimeSpan timeLeft)
        {
            // Negative time leaves the previous text in place, while zero is still formatted.
            if (timeLeft.Ticks < 0)
            {
                return;
            }
            _txtTimer.TextLineRenderer.Text = TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayTextResolver);
        }

        public void ActivateIcon()
        {
            // Posts 'up' before enabling the button, then shows the timer.
            BlastIconBtn_Up();
            _blastIconBtn.Disabled = false;
            _timerContainer.Visible = true;
        }

        public void SetLobbyIcon(Stream assetStream)
        {
            // Relies on _imageNode, which the constructor created through InitIconNode.
            _imageNode.Stream = assetStream;
        }
        public void SetLobbyName(string blastGameName)
        {
            // Writes through TextRenderer, whereas the timer text goes through TextLineRenderer.
            _txtSummerBlast.TextRenderer.Text = blastGameName;
        }
        private void InitIconNode()
        {
            // Built with this view's Game and the injected loader, and attached under
            // _logoContainer on the next line.
            _imageNode = new WebImageNode(Game, _webImageLoader, true);
            _logoContainer.AddChild(_imageNode);
        }

        private void DisableIcon()
        {
            BlastIconBtn_Disable();
            _blastIconBtn.Disabled = true;
            // Hides the timer so an inactive icon shows no countdown.
            _timerContainer.Visible = false;
        }

        protected override void InitializeComponents()
        {
            // Later lookups search inside the button, timer container and texts nodes found
            // earlier, so the line order matters.
            _blastIconBtn = _sceneObject.FindById<ButtonNode>("BlastIconBtn");
            _logoContainer = _blastIconBtn.FindById<ContainerNode>("logoContainer");
            _txtSummerBlast = _blastIconBtn.FindById<BitmapTextNode>("txtSummerBlast");
            _timerContainer = _blastIconBtn.FindById<ContainerNode>("timerContainer");
            _txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timerContainer.FindById<ContainerNode>("texts");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");

            base.InitializeComponents();
        }

        /// <summary>
        /// Each of these six properties returns the visible text of one plural-form node under
        /// texts.
        /// </summary>
        public string PluralDayZeroText => TextHelpers.GetVisualText(_plural_day_zero);

        public string PluralDayOneText => TextHelpers.GetVisualText(_plural_day_one);

        public string PluralDayTwoText => TextHelpers.GetVisualText(_plural_day_two);

        public string PluralDayFewText => TextHelpers.GetVisualText(_plural_day_few);

        public string PluralDayManyText => TextHelpers.GetVisualText(_plural_day_many);

        public string PluralDayOtherText => TextHelpers.GetVisualText(_plural_day_other);

        #region StateMachine Posters

        /// <summary>
        /// Each poster sends one fixed event name to the button's state machine. ActivateIcon and
        /// DisableIcon call them.
        /// </summary>
        public void BlastIconBtn_Up()
        {
            _blastIconBtn.PostStateMachineEvent("up");
        }

        public void BlastIconBtn_Disable()
        {
            _blastIconBtn.PostStateMachineEvent("disable");
        }

        #endregion
    }
}
