/*
 * Bottom-bar icon view for auctions. Besides the countdown and plural-day wording, it lets
 * downloaded assets replace its logo. Callers register a key with SetCustomAssetsHandler, and the
 * graphic handler stored under that key later receives a Stream. The handler posts
 * emptyAuctionIcon to the auction container and adds the image to the dynamic logo container. The
 * two handler dictionaries are exposed as properties, and this class never adds to the text one.
 * The icon starts disabled until ActivateIcon enables it.
 */
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using System;
using SM.Localization.API.PluralText;
using BRITEVEX.Tutorial.Api;
using SYDENOR.Common.UI;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.IO;
using Evtero.Ext;
using Evtero.Ext.Utils;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View.Customization;
using BRITEVEX.DynamicAssets.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneAuctionIcon.object")]
    [PublicAPI]
    public class AuctionsIconView : UIControlV3, IExpirableFeatureIcon,
        ICustomizableViewItem
    {
        /// <summary>
        /// Built from this view's plural_day text nodes and used only by UpdateTimer.
        /// </summary>
        private readonly IPluralTextResolver _pluralDayTextResolver;

        private const string PluralDayTemplate = "plural_day_{0}";

        public ButtonNode _iconBtn;
        public ControlNode _auctionContainer;
        public ControlNode _timerContainer;
        public BitmapTextNode _txtTheRealDeal;
        public SpriteNode _auctionLogoDefault;
        public ContainerNode _auctionLogoDynamic;
        public SpriteNode _auctionContainerauctionLogoDefault;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _auctionLogoDynamictxtTheRealDeal;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        /// <summary>
        /// Maps an asset key to the action that consumes its image stream. Only
        /// SetCustomAssetsHandler fills it, always with SetIconImage.
        /// </summary>
        private readonly Dictionary<string, Action<Stream>> _customGraphicAssetsHandlers =
            new Dictionary<string, Action<Stream>>();

        /// <summary>
        /// Exposed through CustomTextsAssetsHandlers; no entry is added to it in this class.
        /// </summary>
        private readonly Dictionary<string, Action<string>> _customTextsAssetsHandlers =
            new Dictionary<string, Action<string>>();

        /// <summary>
        /// Starts with an empty handler, so Invoke never meets a null delegate.
        /// </summary>
        public event Action Clicked = () => { };

        public AuctionsIconView(
             ContainerNode rootNode,
             IHierarchicContentManager contentManager,
             IPluralTextResolver textResolver
            ) : base(rootNode, contentManager)
        {
            // Needs _iconBtn to be found already by InitializeComponents. The click is forwarded
            // as Clicked.
            _iconBtn.Clicked += () =>
            {
                Clicked.Invoke();
            };

            // The icon starts disabled; ActivateIcon is the only public way back.
            DisableIcon();

            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        public Dictionary<string, Action<Stream>> CustomGraphicAssetsHandlers => _customGraphicAssetsHandlers;

        public Dictionary<string, Action<string>> CustomTextsAssetsHandlers => _customTextsAssetsHandlers;

        /// <summary>
        /// Uses the indexer, so registering the same key twice replaces the earlier handler instead
        /// of throwing as Add would.
        /// </summary>
        public void SetCustomAssetsHandler(string assetKey)
        {
            _customGraphicAssetsHandlers[assetKey] = SetIconImage;
        }

        /// <summary>
        /// Posts emptyAuctionIcon to the auction container first, then adds the stream's image into
        /// _auctionLogoDynamic.
        /// </summary>
        private void SetIconImage(Stream stream)
        {
            AuctionContainer_EmptyAuctionIcon();

            stream.AddCustomImage(_auctionLogoDynamic);
        }

        public void UpdateTimer(TimeSpan timeLeft)
        {
            // Negative time leaves the last text in place; zero or more is formatted. For example,
            // a TimeSpan of -5 seconds returns here.
            if (timeLeft.Ticks < 0)
            {
                return;
            }
            _txtTimer.TextLineRenderer.Text = TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayTextResolver);
        }

        public void ActivateIcon()
        {
            // Here the button is enabled before 'up' is posted, and the timer's visibility is not
            // touched.
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        private void DisableIcon()
        {
            // Posts 'disable' after setting Disabled; the timer container is left as it is.
            _iconBtn.Disabled = true;
            IconBtn_Disable();
        }

        protected override void InitializeComponents()
        {
            // Later lookups search inside the button, auction container, dynamic logo and texts
            // nodes found earlier, so the line order matters.
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _auctionContainer = _iconBtn.FindById<ControlNode>("auctionContainer");
            _timerContainer = _iconBtn.FindById<ControlNode>("timerContainer");
            _txtTheRealDeal = _iconBtn.FindById<BitmapTextNode>("txtTheRealDeal");
            _auctionLogoDefault = _iconBtn.FindById<SpriteNode>("auctionLogoDefault");


            // This is the container that SetIconImage fills with a custom image.
            _auctionLogoDynamic = _auctionContainer.FindById<ContainerNode>("auctionLogoDynamic");
            // The ids auctionLogoDefault and txtTheRealDeal are each looked up twice under
            // different parents and stored in separate fields.
            _auctionContainerauctionLogoDefault = _auctionContainer.FindById<SpriteNode>("auctionLogoDefault");
            _txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timerContainer.FindById<ContainerNode>("texts");
            _auctionLogoDynamictxtTheRealDeal = _auctionLogoDynamic.FindById<BitmapTextNode>("txtTheRealDeal");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");

            base.InitializeComponents();
        }

        /// <summary>
        /// Each of these six properties returns the visible text of one plural-form node.
        /// </summary>
        public string PluralDayZeroText => TextHelpers.GetVisualText(_plural_day_zero);

        public string PluralDayOneText => TextHelpers.GetVisualText(_plural_day_one);

        public string PluralDayTwoText => TextHelpers.GetVisualText(_plural_day_two);

        public string PluralDayFewText => TextHelpers.GetVisualText(_plural_day_few);

        public string PluralDayManyText => TextHelpers.GetVisualText(_plural_day_many);

        public string PluralDayOtherText => TextHelpers.GetVisualText(_plural_day_other);

        #region StateMachine Posters
        /// <summary>
        /// Each poster sends one fixed event name to its node's state machine.
        /// </summary>
        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }
        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }
        public void AuctionContainer_ShowAuctionIcon()
        {
            _auctionContainer.PostStateMachineEvent("showAuctionIcon");
        }
        public void AuctionContainer_EmptyAuctionIcon()
        {
            _auctionContainer.PostStateMachineEvent("emptyAuctionIcon");
        }
        public void TimerContainer_ShowTimer()
        {
            _timerContainer.PostStateMachineEvent("showTimer");
        }
        public void TimerContainer_HideTimer()
        {
            _timerContainer.PostStateMachineEvent("hideTimer");
        }
        #endregion
    }
}
