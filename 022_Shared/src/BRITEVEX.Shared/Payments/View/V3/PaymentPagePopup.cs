using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.ExtraPicksIndication.Model;

namespace BRITEVEX.Shared.Payments.View.V3
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("Popups/PaymentPage/V3/scenePaymentPage@.object", ScreenConstructor.Code)]
    public class PaymentPagePopup : PopupV3<Unit>
    {
        /// <summary>
        /// Scene nodes are probed as Checkbox1 to Checkbox6, and the matching zero-based indexes 0
        /// to 5 become the keys of _optionLines.
        /// </summary>
        private const int OptionLinesCount = 6;

        private readonly IUIFactory _uiFactory;
        /// <summary>
        /// Keyed by zero-based slot. Missing slots leave gaps, so the keys need not be contiguous
        /// and Count can be below six.
        /// </summary>
        private readonly Dictionary<int, OptionLine> _optionLines = new Dictionary<int, OptionLine>();
        private readonly ControlNode _getDiceRolls;
        private readonly BitmapTextNode _diceRollsText;
        private readonly BitmapTextNode _slotoClubPointsText;
        private readonly ButtonNode _closeBtn;

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action SelectedOptionChanged = () => { };

        /// <summary>
        /// Starts at 0. CheckRadio sets it even when no line exists at that index.
        /// </summary>
        public int SelectedIndex { get; private set; }

        public PaymentPagePopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, IUIFactory uiFactory)
            : base(rootSceneObject, contentManager)
        {
            _uiFactory = uiFactory;

            for (var i = 0; i < OptionLinesCount; i++)
            {
                // Copied on each iteration so every click handler captures its own slot rather
                // than the shared loop variable.
                var index = i;
                var radio = _sceneObject.BfSearch<ButtonNode>("Checkbox" + (i + 1));
                var content = _sceneObject.BfSearch<ControlNode>("Checkbox" + (i + 1) + "Content");
                // A slot is kept only when both its radio and its content node exist. For example,
                // a missing Checkbox4Content leaves key 3 absent.
                if (radio == null || content == null)
                {
                    continue;
                }

                // Ticket text nodes are searched for only under RafflesIndication, and both stay
                // null when that node is absent.
                var raffles = content.BfSearch<ControlNode>("RafflesIndication");
                _optionLines.Add(i, new OptionLine
                {
                    Radio = radio,
                    Content = content,
                    Amount = content.BfSearch<BitmapTextNode>("AmountText"),
                    Total = content.BfSearch<BitmapTextNode>("TotalText"),
                    ExtraPicksContainer = content.BfSearch<ContainerNode>("ExtraPicksContainer"),
                    Raffles = raffles,
                    GoldenTickets = raffles != null ? raffles.BfSearch<BitmapTextNode>("GoldenTicketsText") : null,
                    SilverTickets = raffles != null ? raffles.BfSearch<BitmapTextNode>("SilverTicketsText") : null
                });
                radio.Clicked += () => CheckRadio(index);
            }

            _getDiceRolls = _sceneObject.BfSearch<ControlNode>("GetDiceRolls");
            _diceRollsText = _getDiceRolls != null ? _getDiceRolls.BfSearch<BitmapTextNode>("DiceRollsText") : null;
            _slotoClubPointsText = _sceneObject.BfSearch<BitmapTextNode>("SlotoClubPointsText");

            _closeBtn = _sceneObject.BfSearch<ButtonNode>("CloseBtn");
            if (_closeBtn != null)
            {
                _closeBtn.Clicked += () => DoClose(Unit.Nothing);
            }

            CheckRadio(0, false);
        }

        public void SetSnakeAndLaddersBonusRollCount(int rollCount)
        {
            // A zero or negative count hides the indication. A count of 3 shows "+3".
            if (rollCount <= 0)
            {
                GetDiceRolls_HideDiceRollsIndication();
                return;
            }

            if (_diceRollsText != null)
            {
                // Formatted with the invariant culture, so the digits do not depend on the device
                // locale.
                _diceRollsText.TextLineRenderer.Text = "+" + rollCount.ToString(CultureInfo.InvariantCulture);
            }

            GetDiceRolls_ShowDiceRollsIndication();
        }

        public void SetSlotoClubPoints(double points)
        {
            if (_slotoClubPointsText != null)
            {
                // Nothing happens when the scene has no SlotoClubPointsText node.
                _slotoClubPointsText.TextLineRenderer.Text = points.ToCommaSeparatedString();
            }
        }

        public void InitializeExtraPicksOnTab(PaymentExtraPickModel model, Stream icon)
        {
            foreach (var line in _optionLines.Values)
            {
                if (line.ExtraPicksContainer == null)
                {
                    continue;
                }

                // Badges from earlier calls are cleared first, so a line that ends with no picks
                // is left empty.
                line.ExtraPicksContainer.RemoveAllChildren();

                // Picks count as 0 when the model is null, extra picks are unavailable, or the
                // line has no Option yet. Options are assigned only by InitializeRafflesOnTab.
                var picks = model != null && model.IsExtraPicksAvaliable && line.Option != null ? model.GetValue(line.Option.optionId) : 0;
                if (picks <= 0)
                {
                    continue;
                }

                // A new badge is created for each qualifying line on every call. Its value is cast
                // to int and it gets the same icon stream.
                var badge = _uiFactory.CreateAndInitialize<ExtraPicksBadge>();
                badge.SetValue((int)picks);
                badge.TrySetDynamicIcon(icon);
                line.ExtraPicksContainer.AddChild(badge);
            }
        }

        public void InitializeRafflesOnTab(List<Option<BonusData>> options, PaymentOptionRaffle[] raffles)
        {
            // Only indexes below both the option count and the line count are visited. With lines
            // at keys 0, 1, 2, 4 and 5, Count is 5, so eight options visit indexes 0 to 4: key 3
            // is skipped and key 5 is never reached.
            for (var i = 0; i < Math.Min(options.Count, _optionLines.Count); i++)
            {
                if (!_optionLines.TryGetValue(i, out var line))
                {
                    continue;
                }

                // The option is stored before the raffle checks, so extra picks can use it even on
                // lines that have no raffle nodes.
                line.Option = options[i];
                var raffle = FindRaffle(raffles, options[i].cost);

                if (line.Raffles == null)
                {
                    continue;
                }

                // The raffle indication is hidden when no raffle matches or both counts are zero
                // or less. One positive count is enough to show both ticket texts.
                if (raffle == null || (raffle.GoldenCount <= 0 && raffle.SilverCount <= 0))
                {
                    // If StateMachine is null, no event is sent and the indication keeps its
                    // current state.
                    line.Raffles.StateMachine?.SendEvent(new ParamEvent<string>("HideRaffles"));
                    continue;
                }

                if (line.GoldenTickets != null)
                {
                    // Clamped at 0, so a negative golden count shows "0" beside a positive silver
                    // count.
                    line.GoldenTickets.TextLineRenderer.Text = Math.Max(raffle.GoldenCount, 0).ToString(CultureInfo.InvariantCulture);
                }

                if (line.SilverTickets != null)
                {
                    line.SilverTickets.TextLineRenderer.Text = Math.Max(raffle.SilverCount, 0).ToString(CultureInfo.InvariantCulture);
                }

                line.Raffles.StateMachine?.SendEvent(new ParamEvent<string>("ShowRaffles"));
            }
        }

        private void GetDiceRolls_ShowDiceRollsIndication()
        {
            if (_getDiceRolls != null)
            {
                _getDiceRolls.StateMachine?.SendEvent(new ParamEvent<string>("ShowDiceRollsIndication"));
            }
        }

        /// <summary>
        /// SetSnakeAndLaddersBonusRollCount also calls this for counts that are not positive. Like
        /// the show method, it does nothing when the GetDiceRolls node is absent.
        /// </summary>
        public void GetDiceRolls_HideDiceRollsIndication()
        {
            if (_getDiceRolls != null)
            {
                _getDiceRolls.StateMachine?.SendEvent(new ParamEvent<string>("HideDiceRollsIndication"));
            }
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Returns the first non-null raffle whose Price is within 0.005 of cost. For example, a
        /// cost of 4.99 matches 4.994 but not 4.996. A null array or no match returns null.
        /// </summary>
        private static PaymentOptionRaffle FindRaffle(PaymentOptionRaffle[] raffles, double cost)
        {
            if (raffles == null)
            {
                return null;
            }

            foreach (var raffle in raffles)
            {
                if (raffle != null && Math.Abs(raffle.Price - cost) < 0.005)
                {
                    return raffle;
                }
            }

            return null;
        }

        /// <summary>
        /// Unchecks the previous line and returns its content to ShowDefault before checking the
        /// new one, so at most one line shows as selected. Clicking the already selected radio
        /// sends both events again and still notifies listeners.
        /// </summary>
        private void CheckRadio(int index, bool notify = true)
        {
            if (_optionLines.TryGetValue(SelectedIndex, out var line))
            {
                line.Radio.Checked = false;
                line.Content.StateMachine?.SendEvent(new ParamEvent<string>("ShowDefault"));
            }

            // Set even when index has no line, which leaves nothing shown as selected.
            SelectedIndex = index;

            if (_optionLines.TryGetValue(SelectedIndex, out line))
            {
                line.Radio.Checked = true;
                line.Content.StateMachine?.SendEvent(new ParamEvent<string>("ShowSelected"));
            }

            if (notify)
            {
                SelectedOptionChanged();
            }
        }

        /// <summary>
        /// Node references for one slot. Radio and Content are always present, while the other
        /// nodes can be null. Option stays null until InitializeRafflesOnTab assigns it.
        /// </summary>
        internal class OptionLine
        {
            public ButtonNode Radio;
            public ControlNode Content;
            public BitmapTextNode Amount;
            public BitmapTextNode Total;
            public ContainerNode ExtraPicksContainer;
            public ControlNode Raffles;
            public BitmapTextNode GoldenTickets;
            public BitmapTextNode SilverTickets;
            public Option<BonusData> Option;
        }
    }
}
