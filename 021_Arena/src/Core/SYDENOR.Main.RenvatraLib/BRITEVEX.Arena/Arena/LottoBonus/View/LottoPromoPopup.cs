/*
 * Promotional lotto popup that shows one of several states by posting state-machine events to its
 * root node and fills its texts from template text nodes kept in the scene. It closes with a
 * result naming the control used: the close button or a cancelled touch hook gives Close, the
 * share button gives CloseAndShare, and a touch on the lotto area gives CloseAndRunLottoBonus.
 * Callers choose a mode with AsDontForget, AsReady or AsLottoPremiumMultiplyAll. OnShow installs
 * the touch hook, and Dispose disposes it.
 */
using System;
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;
using SM.Localization.API.PluralText;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    [SceneResource("LottoBonus/LottoNotification/sceneLottoPromo@.object", ScreenConstructor.InCode)]
    public class LottoPromoPopup : PopupV3<LottoPromoPopupResult>
    {
        /// <summary>
        /// Lookups are ordered so that nested searches use containers found just before them; for
        /// example the txtBottom_* nodes are searched inside the "texts" container under
        /// texts_txtBottom. The base initialization runs after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _lottoPromo = _sceneObject.FindById<ControlNode>("LottoPromo");
            _touchLottoBonus = _lottoPromo.FindById<WidgetNode>("touchLottoBonus");
            _closeBtn = _lottoPromo.FindById<ButtonNode>("CloseBtn");
            _texts_txtBottom = _lottoPromo.FindById<ContainerNode>("texts_txtBottom");
            _texts_txtMain = _lottoPromo.FindById<ContainerNode>("texts_txtMain");
            _texts_nameText = _lottoPromo.FindById<ContainerNode>("texts_nameText");
            _multiplierTxt = _lottoPromo.FindById<BitmapTextNode>("MultiplierTxt");
            _title_show_premium = _lottoPromo.FindById<BitmapTextNode>("title_show_premium");
            _shareBt = _lottoPromo.FindById<ButtonNode>("ShareBt");
            _content_show_dont_forget = _lottoPromo.FindById<MultilineBitmapTextNode>("content_show_dont_forget");
            _title_show_dont_forget = _lottoPromo.FindById<BitmapTextNode>("title_show_dont_forget");
            _progress = _lottoPromo.FindById<ControlNode>("Progress");
            // FindAllById collects every node with this id rather than the first match.
            _lottoPromocontent_show_premium = _lottoPromo.FindAllById<BitmapTextNode>("content_show_premium");
            _txtBottom = _texts_txtBottom.FindById<MultilineBitmapTextNode>("txtBottom");
            _txtMain = _texts_txtMain.FindById<MultilineBitmapTextNode>("txtMain");
            _nameText = _texts_nameText.FindById<BitmapTextNode>("nameText");
            _btnName = _shareBt.FindById<BitmapTextNode>("BtnName");
            _texts_txtBottomtexts = _texts_txtBottom.FindById<ContainerNode>("texts");
            _texts_txtMaintexts = _texts_txtMain.FindById<ContainerNode>("texts");
            _texts_nameTexttexts = _texts_nameText.FindById<ContainerNode>("texts");
            _txtBottom_1 = _texts_txtBottomtexts.FindById<MultilineBitmapTextNode>("txtBottom_1");
            _txtBottom_0 = _texts_txtBottomtexts.FindById<MultilineBitmapTextNode>("txtBottom_0");
            _plural_day_zero = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts_txtMaintexts.FindById<BitmapTextNode>("plural_day_other");
            _txtMain_1 = _texts_txtMaintexts.FindById<MultilineBitmapTextNode>("txtMain_1");
            _txtMain_0 = _texts_txtMaintexts.FindById<BitmapTextNode>("txtMain_0");
            _nameText_1 = _texts_nameTexttexts.FindById<BitmapTextNode>("nameText_1");
            _nameText_0 = _texts_nameTexttexts.FindById<BitmapTextNode>("nameText_0");
            base.InitializeComponents();
        }

        /// <summary>
        /// Its placeholder is filled with plural form names, matching the ids of the plural_day_*
        /// nodes found in InitializeComponents.
        /// </summary>
        private const string PluralDayTemplate = "plural_day_{0}";
        private readonly IPluralTextResolver _pluralDayTextResolver;
        private readonly TouchHook _touchHook;

        public ControlNode _lottoPromo;
        public WidgetNode _touchLottoBonus;
        public ButtonNode _closeBtn;
        public ContainerNode _texts_txtBottom;
        public ContainerNode _texts_txtMain;
        public ContainerNode _texts_nameText;
        public BitmapTextNode _multiplierTxt;
        public BitmapTextNode _title_show_premium;
        public ButtonNode _shareBt;
        public MultilineBitmapTextNode _content_show_dont_forget;
        public BitmapTextNode _title_show_dont_forget;
        public ControlNode _progress;
        public IReadOnlyCollection<BitmapTextNode> _lottoPromocontent_show_premium;
        public MultilineBitmapTextNode _txtBottom;
        public MultilineBitmapTextNode _txtMain;
        public BitmapTextNode _nameText;
        public BitmapTextNode _btnName;
        public ContainerNode _texts_txtBottomtexts;
        public ContainerNode _texts_txtMaintexts;
        public ContainerNode _texts_nameTexttexts;
        public MultilineBitmapTextNode _txtBottom_1;
        public MultilineBitmapTextNode _txtBottom_0;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;
        public MultilineBitmapTextNode _txtMain_1;
        public BitmapTextNode _txtMain_0;
        public BitmapTextNode _nameText_1;
        public BitmapTextNode _nameText_0;

        public LottoPromoPopup(ControlNode rootSceneObject, TouchHook.Factory touchHookFactory, IHierarchicContentManager contentManager, IPluralTextResolver textResolver)
            : base(rootSceneObject, contentManager)
        {
            // The node fields must already be set here, so InitializeComponents has to run inside
            // the base constructor; otherwise these lines would dereference null.
            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
            // The close button, the share button and the lotto touch area are handed to the hook;
            // cancelling the hook closes with the plain Close result.
            _touchHook = touchHookFactory("LottoPromoPopup", null, _closeBtn, _shareBt, _touchLottoBonus);

            _touchHook.Canceled += () => DoClose(LottoPromoPopupResult.Close);
            _closeBtn.Clicked += () => DoClose(LottoPromoPopupResult.Close);
            _shareBt.Clicked += () => DoClose(LottoPromoPopupResult.CloseAndShare);
            // The lotto area closes only through FilterEvent for TouchEvent, and it reports that
            // the lotto bonus should run.
            _touchLottoBonus.TouchEvent += (w, e) => DelegateHelper
                                            .FilterEvent<TouchEvent>(e, () => DoClose(LottoPromoPopupResult.CloseAndRunLottoBonus));
        }

        public override void OnShow()
        {
            // The hook is added on show rather than at construction; Dispose removes it with the
            // popup.
            _touchHook.Add();
        }

        protected override void Dispose(bool disposing)
        {
            _touchHook.Dispose();
            base.Dispose(disposing);
        }

        public LottoPromoPopup AsDontForget()
        {
            LottoPromo_ShowDontForget();
            return this;
        }

        /// <summary>
        /// Switches to the ready state and fills the texts. Days is the required count minus one: a
        /// requirement of 3 gives 2, the resolver picks the plural template for 2, and its {0}
        /// receives 2. That day text fills the txtMain_1 template. For an extra lotto, the fixed
        /// txtMain_0 and txtBottom_0 texts are used instead, and the day text goes unused. An empty
        /// or null name selects the fixed nameText_0; otherwise the name is formatted into
        /// nameText_1.
        /// </summary>
        public LottoPromoPopup AsReady(string name, bool isExtraLotto, int lottoBonusRequiredDays)
        {
            LottoPromo_ShowLottoReady();
            int days = lottoBonusRequiredDays - 1;
            var dayTextNode = _pluralDayTextResolver.Resolve(days);
            string dayText = string.Format(dayTextNode, days);
            string mainTxt = string.Format(TxtMain1Text, dayText);
            _txtMain.TextBlockRenderer.Text = isExtraLotto ? TxtMain0Text : mainTxt;
            _txtBottom.TextBlockRenderer.Text = isExtraLotto ? TxtBottom0Text : TxtBottom1Text;
            _nameText.TextLineRenderer.Text = string.IsNullOrEmpty(name) ? NameText0Text : string.Format(NameText1Text, name);
            return this;
        }

        /// <summary>
        /// The premium state is posted first, and the share state is added on top only when sharing
        /// is enabled. The multiplier text is set to the caller's string as given.
        /// </summary>
        public LottoPromoPopup AsLottoPremiumMultiplyAll(string text, bool isSharingEnabled)
        {
            LottoPromo_ShowPremium();
            if (isSharingEnabled)
                LottoPromo_ShowPremiumShare();
            _multiplierTxt.TextLineRenderer.Text = text;
            return this;
        }

        #region State machine
        /// <summary>
        /// Each method in this region posts one fixed event name to one node; the names must match
        /// the states defined in the scene's state machine.
        /// </summary>
        public void LottoPromo_ShowLottoReady()
        {
            _lottoPromo.PostStateMachineEvent("ShowLottoReady");
        }

        public void LottoPromo_ShowPremium()
        {
            _lottoPromo.PostStateMachineEvent("ShowPremium");
        }

        public void LottoPromo_ShowPremiumShare()
        {
            _lottoPromo.PostStateMachineEvent("ShowPremiumShare");
        }

        public void LottoPromo_ShowDontForget()
        {
            _lottoPromo.PostStateMachineEvent("ShowDontForget");
        }

        public void LottoPromo_ShowNew()
        {
            _lottoPromo.PostStateMachineEvent("ShowNew");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        public void ShareBt_Up()
        {
            _shareBt.PostStateMachineEvent("up");
        }

        public void Progress_ShowDay1()
        {
            _progress.PostStateMachineEvent("ShowDay1");
        }

        public void Progress_ShowDay2()
        {
            _progress.PostStateMachineEvent("ShowDay2");
        }

        public void Progress_ShowDay3()
        {
            _progress.PostStateMachineEvent("ShowDay3");
        }

        public void Progress_ShowDay4()
        {
            _progress.PostStateMachineEvent("ShowDay4");
        }
        #endregion

        #region Texts
        /// <summary>
        /// Each getter reads the node's visual text at call time rather than caching it, so AsReady
        /// formats whatever text the scene node currently holds.
        /// </summary>
        public string TxtBottom1Text
        {
            get { return TextHelpers.GetVisualText(_txtBottom_1); }
        }

        public string TxtBottom0Text
        {
            get { return TextHelpers.GetVisualText(_txtBottom_0); }
        }

        public string PluralDayZeroText
        {
            get { return TextHelpers.GetVisualText(_plural_day_zero); }
        }

        public string PluralDayOneText
        {
            get { return TextHelpers.GetVisualText(_plural_day_one); }
        }

        public string PluralDayTwoText
        {
            get { return TextHelpers.GetVisualText(_plural_day_two); }
        }

        public string PluralDayFewText
        {
            get { return TextHelpers.GetVisualText(_plural_day_few); }
        }

        public string PluralDayManyText
        {
            get { return TextHelpers.GetVisualText(_plural_day_many); }
        }

        public string PluralDayOtherText
        {
            get { return TextHelpers.GetVisualText(_plural_day_other); }
        }

        public string TxtMain1Text
        {
            get { return TextHelpers.GetVisualText(_txtMain_1); }
        }

        public string TxtMain0Text
        {
            get { return TextHelpers.GetVisualText(_txtMain_0); }
        }

        public string NameText1Text
        {
            get { return TextHelpers.GetVisualText(_nameText_1); }
        }

        public string NameText0Text
        {
            get { return TextHelpers.GetVisualText(_nameText_0); }
        }
        #endregion
    }
}
