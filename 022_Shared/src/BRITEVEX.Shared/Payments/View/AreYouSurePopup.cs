/*
 * Confirmation popup that shows a coin amount and a price. Its main button raises
 * BuyRespinMegaBonusClick, and its close button closes the popup with no result. The With
 * overloads fill the texts. ForLottoPremium turns on a mode where closing is routed through
 * back-button handling, while the main button closes the popup directly. The constructor body
 * already uses the buttons, so InitializeComponents must have bound them during base construction.
 */
using System.Globalization;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource(@"Popups/LobbyPopups/sceneAreUreSurePopup@.object")]
    public class AreYouSurePopup : Popup<Unit>
    {
        public event System.Action BuyRespinMegaBonusClick = delegate { };

        protected TextSceneObject _titleTxt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _coinsTxt;
        protected TextSceneObject _line2Txt;
        protected Button _btn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public AreYouSurePopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            // Within this class the call resolves to the private DoClose below, so _closeCancels
            // decides how the close button behaves.
            _closeBtn.Clicked += () => DoClose(Unit.Nothing);
            _btn.Clicked += () => BuyRespinMegaBonusClick();
            _btnName.Text = AppResources.Popups_btnName_SpinNow;
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Only this overload records ViewType; the two-argument overload leaves it unchanged.
        /// </summary>
        public AreYouSurePopup With(double amount, string cost, LobbyPopupViewType viewType)
        {
            ViewType = viewType;
            _coinsTxt.Text = amount.ToCommaSeparatedString() + AppResources.Popups_line_Coins;
            _line2Txt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_line_ForOnly, cost);

            return this;
        }

        public LobbyPopupViewType ViewType { get; private set; }

        private bool _closeCancels;

        /// <summary>
        /// Each call adds one more Clicked handler, so calling this twice closes the popup twice
        /// per click.
        /// </summary>
        public AreYouSurePopup ForLottoPremium(string cost, bool isWithTrs, int requiredNumberOfDays)
        {
            _closeCancels = true;
            // Calls base.DoClose directly, bypassing the cancel routing, so the main button still
            // closes normally after BuyRespinMegaBonusClick runs.
            _btn.Clicked += () => base.DoClose(Unit.Nothing);
            _line2Txt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_line_ForOnly, cost);

            return this;
        }

        /// <summary>
        /// Hides the base method. When _closeCancels is set, the close and back buttons go through
        /// base back handling instead of closing with a result.
        /// </summary>
        private new void DoClose(Unit result)
        {
            if (_closeCancels)
            {
                base.OnBackButton();
            }
            else
            {
                base.DoClose(result);
            }
        }

        public AreYouSurePopup With(double amount, double cost)
        {
            _coinsTxt.Text = amount.ToCommaSeparatedString() + AppResources.Popups_line_Coins;
            // Cost is a double here and is formatted by the resource's own format string, using
            // the invariant culture.
            _line2Txt.Text = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_line_ForOnly, cost);

            return this;
        }

        protected override void InitializeComponents()
        {
            _titleTxt  = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _line1Txt  = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _coinsTxt  = _sceneObject.FindById<TextSceneObject>(FastString.Make("CoinsTxt"));
            _line2Txt  = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _btn       = _sceneObject.FindById<Button>(FastString.Make("Btn"));
            _closeBtn  = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            // BtnName is looked up inside the button rather than the root, and the base setup runs
            // only after all fields are bound.
            _btnName   = _btn.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}
