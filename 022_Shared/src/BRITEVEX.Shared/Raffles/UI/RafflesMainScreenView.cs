/*
 * Drives the raffle popup scene by binding named nodes from a loaded scene object to fields,
 * writing draw data into text nodes, and switching visuals by sending named string events to node
 * state machines. The owner of the view subscribes to the exposed buttons and to the two events.
 * It feeds in timers, prizes, ticket counts and draw results through the Set methods, and moves
 * the scene between screens with the state-control methods. The view keeps little state of its
 * own: the selected ticket type, the current draw result, a growing pool of winning-ticket views
 * and one pending transition task. The view wires only the close, info and close-info buttons
 * itself; every other button is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using ViewContext = SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Raffles.UI
{
	/// <summary>
	/// The attribute ties the class to a scene resource path and construction options that the
	/// scene framework reads. The class extends PopupV3 with RafflesScreenResult as the value it
	/// closes with, as the close handler in the constructor shows by passing
	/// RafflesScreenResult.Closed to DoClose.
	/// </summary>
	[SceneResource("Raffles/MainScreen/sceneRaffles@.object", ScreenConstructor.Constructible, SceneVersion.One)]
	public class RafflesMainScreenView : PopupV3<RafflesScreenResult>
	{
        #region Events
        /// <summary>
        /// Both events start with an empty handler, so SelectTicketType and ShowDrawResult can
        /// invoke them directly, without a null check, even when nothing has subscribed.
        /// </summary>
        public event Action OnTicketTypeSelected = () => { };
        /// <summary>
        /// Raised only from ShowDrawResult, and only when a different, non-null result arrives;
        /// SetupFromDrawResult changes DrawResult without raising it.
        /// </summary>
        public event Action OnDrawTypeSelected = () => { };
        #endregion

        #region Public methods
        /// <summary>
        /// The handlers below dereference CloseButton, _infoBtn, _closeInfoBtn and _transitionAnim,
        /// which only InitializeComponents assigns in this class. Those nodes must therefore
        /// already be bound when the base constructor returns, or these subscriptions throw
        /// NullReferenceException.
        /// </summary>
        public RafflesMainScreenView(ContainerNode rootNode, Evtero.Content.IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(rootNode, contentManager)
        {
            // The factory is kept for SetWinningTickets, which builds extra RaffleTicketView
            // instances when the pool is too small.
            _uiFactory = uiFactory;
            // Invalid marks that no ticket type has been chosen yet; after construction only
            // SelectTicketType changes this property.
            this.SelectedTicketType = RaffleType.Invalid;

            // Pressing the close button ends the popup with RafflesScreenResult.Closed.
            this.CloseButton.Clicked += () => DoClose(RafflesScreenResult.Closed);
            // The info panel opens and closes inside the view by sending open and default to the
            // info-button state machine, so callers never handle these two buttons; the learn-more
            // and draw-results buttons inside the panel are exposed instead.
            this._infoBtn.Clicked += this.InfoBtnStates_Open;
            this._closeInfoBtn.Clicked += this.InfoBtnStates_Default;
            // The filter calls OnStateTransition whenever the transition node emits an event named
            // changeTransitionState. This is the only thing that completes the task returned by
            // AnimateStateTransition, so the scene's transition animation must emit that exact
            // name or the awaited task never completes.
            this._transitionAnim.EventFilters.Add(new EventFilterByEventName("changeTransitionState", this.OnStateTransition));
        }

        /// <summary>
        /// Holds the type last passed to SelectTicketType; it starts as Invalid and nothing in this
        /// class resets it.
        /// </summary>
        public RaffleType SelectedTicketType { get; private set; }
        /// <summary>
        /// Set both by ShowDrawResult, which may raise OnDrawTypeSelected, and by
        /// SetupFromDrawResult, which never does; it stays null until one of them runs.
        /// </summary>
        public DrawResult DrawResult { get; private set; }

        /// <summary>
        /// The button properties hand out scene nodes so the caller can attach click handlers.
        /// LearnMoreButton and DrawResultsButton sit inside the info panel, whose open and closed
        /// states the view switches by itself.
        /// </summary>
        public ButtonNode LearnMoreButton => this._infoLearnMoreBtn;
        public ButtonNode DrawResultsButton => this._infoDrawResultsBtn;
        public ButtonNode NextTicketButton => this._btnNextTicket;
        public ButtonNode PreviousTicketButton => this._btnPreviousTicket;
        /// <summary>
        /// Exposed as ControlNode although the field is the WidgetNode found under MainScene; the
        /// same node receives the default, static, next, previous and TicketOpen events from the
        /// TicketOpen_ methods.
        /// </summary>
        public ControlNode TicketsControlNode => this._ticketOpen;
        public ButtonNode BackButton { get { return this._btnBack; } }
        /// <summary>
        /// There are two back buttons, both with scene id btnBack. BackButton comes from MainScene
        /// and ResultsBackButton from the Result node, and they are told apart only by the parent
        /// each lookup searched.
        /// </summary>
        public ButtonNode ResultsBackButton => _resultbtnBack;
        /// <summary>
        /// FeelLuckyButton, FeelLuckyOkButton and FeelingLuckyFullResult come from the
        /// btnFeelingLucky group. CollectFullResult, CollectOkButton and CollectButton come from
        /// btnCollect. Both groups reuse the same child ids, so the group each field was searched
        /// in decides which physical button a property returns.
        /// </summary>
        public ButtonNode FeelLuckyButton { get { return this._btnFeelingLuckyBtnFeelingLuck; } }
        public ButtonNode FeelLuckyOkButton => _btnFeelingLuckyBtnOk;
        public ButtonNode FeelingLuckyFullResult { get { return this._btnFeelingLuckyBtnSeeFullResult; } }
        public ButtonNode CollectFullResult { get { return this._btnCollectBtnSeeFullResult; } }
        public ButtonNode CollectOkButton => this._btnCollectBtnOk;
        public ButtonNode CollectButton { get { return this._btnCollectBtnCollect; } }
        /// <summary>
        /// The two ticket-type buttons also contain the count text and the singular or plural
        /// ending node that SetSilverTicketsCount and SetGoldenTicketsCount update.
        /// </summary>
        public ButtonNode SilverTicketTypeButton { get { return this._silverType; } }
        public ButtonNode GoldenTicketTypeButton { get { return this._goldenType; } }
        public ButtonNode MoreTicketsButton => this._getMoreBtn;
        public ButtonNode MyTicketsButton => this._btnMyTicket;
        public ButtonNode LastDrawButton => this._btnSeeLastDraw;
        public ButtonNode CloseButton => this._closeBtn;
        /// <summary>
        /// These two buttons contain the raffle date texts that SetDrawResults fills.
        /// </summary>
        public ButtonNode DrawGoldenType => this._drawGoldenType;
        public ButtonNode DrawSilverType => this._drawSilverType;

        /// <summary>
        /// Each call replaces the whole timer text with the output of FormatTime. Nothing here
        /// schedules updates, so the text changes only when the caller calls this method again.
        /// </summary>
        public void SetCurrentDrawTimer(TimeSpan time)
        {
            this._timerTxt.TextRenderer.Text = FormatTime(time);
        }

        /// <summary>
        /// Shows winning tickets either as one view per ticket or, above three, as a single count.
        /// Views are pooled in _ticketViews, and the pool only grows: a later call with fewer
        /// tickets hides the surplus. For example, three tickets on an empty pool create three
        /// views; a later call with one ticket reuses view 0 and hides views 1 and 2. A null array
        /// throws NullReferenceException at tickets.Length.
        /// </summary>
        public void SetWinningTickets(RaffleType type, string[] tickets)
        {
            // More than three tickets switches to the summary layout: every pooled view is hidden
            // and the count text shows the total, so five tickets hide all views and print 5.
            if (tickets.Length > 3)
            {
                foreach (var t in _ticketViews)
                {
                    t.Active = false;
                    t.Hidden = true;
                }
                this.More3WinningTickets_On();
                this._amountWinningTickets.TextRenderer.Text = tickets.Length.ToString();
                // Any type other than Silver, Invalid included, selects the golden skin for the
                // summary.
                if (type == RaffleType.Silver)
                {
                    this.WinnersTicketType_Silver();
                }
                else
                {
                    this.WinnersTicketType_Golden();
                }

                // Returning here leaves the pool intact, so those views are reused by the next
                // call that has three or fewer tickets.
                return;
            }

            // The summary is switched off before the per-ticket views are filled, so the two
            // layouts never stay on together after this path.
            this.More3WinningTickets_Off();
            // st is the number of missing views. With two tickets and three pooled views it is -1,
            // so the loop body never runs and nothing is created.
            int st = tickets.Length - this._ticketViews.Count;
            for (int i = 0; i < st; i++)
            {
                // Each new view is made by the factory, added to the layout group and stored in
                // the pool; the loop below configures it in the same call.
                var ticketView = this._uiFactory.CreateAndInitialize<RaffleTicketView>();
                this._bonusesContainer.AddLayoutElementAsChild(ticketView);
                this._ticketViews.Add(ticketView);
            }
            // Each ticket uses the view at its own index, so array order sets display order. Both
            // Active and Hidden are set because an earlier call may have switched the view off.
            for (int i = 0; i < tickets.Length; i++)
            {
                var v = this._ticketViews[i];
                v.Active = true;
                v.Hidden = false;
                v.Setup(type, tickets[i]);
            }

            // Views past the current ticket count stay in the layout group but are deactivated and
            // hidden.
            for (int i = tickets.Length; i < this._ticketViews.Count; i++)
            {
                var v = this._ticketViews[i];
                v.Active = false;
                v.Hidden = true;
            }
        }

        /// <summary>
        /// Writes the raffle id and draw date into the RaffleNumber text of the Result node. The
        /// date pattern gives the abbreviated weekday, two-digit day, abbreviated month and
        /// four-digit year, with names from the current culture because no provider is passed.
        /// SetResultRaffleNumber writes the same node with the bare id, so whichever runs last
        /// decides the text.
        /// </summary>
        public void SetRaffleNumber(long number, DateTime date)
        {
            this._raffleNumber.TextRenderer.Text = $"SupeRaffle #{number} {date.ToString("ddd, dd MMM yyyy")}";
        }
        /// <summary>
        /// The ticket goes to only one of the two winning-ticket text nodes, chosen by type. Any
        /// type other than Silver goes to the golden node, and the node not chosen keeps its
        /// earlier text. The prize uses N0 grouping, so 1234567 prints as +1,234,567 in a culture
        /// with comma separators.
        /// </summary>
        public void SetLastResultFirstTicket(string ticket, long prize, RaffleType type)
        {
            if (type == RaffleType.Silver)
            {
                this._drawSilverWinningTicketNumber.TextRenderer.Text = ticket;
            }
            else
            {
                this._drawGoldenWinningTicketNumber.TextRenderer.Text = ticket;
            }
            this._drawMainPrize.TextRenderer.Text = $"+{prize:N0}";

        }

        /// <summary>
        /// Unlike the first prize, the second prize goes through NumberShortFormatter.ToShortFormat
        /// instead of N0 grouping, and gets a leading plus sign.
        /// </summary>
        public void SetLastResultSecondTicket(long prize)
        {
            this._drawSecondPrize.TextRenderer.Text = $"+{_formatter.ToShortFormat(prize)}";
        }
        /// <summary>
        /// Prints the coin reward with a plus sign and N0 grouping; zero prints as +0.
        /// </summary>
        public void SetDrawRewardCoins(long amount)
        {
            this._coins.TextRenderer.Text = $"+{amount:N0}";
        }

        /// <summary>
        /// Names longer than 20 characters are cut to their first 17 characters plus three dots,
        /// which keeps the result at 20 characters. A 25-character name becomes 17 characters
        /// followed by ..., while a name of exactly 20 characters stays whole. A null name throws
        /// at s.Length.
        /// </summary>
        public void SetWinnerName(string name, string ticket)
        {
            string FormatName(string s) => (s.Length > 20 ? (s.Substring(0, 17) + "...") : s);
            this._theWinner.TextRenderer.Text = FormatName(name);
        }

        /// <summary>
        /// Spreads three numbers across the three groups of text nodes under MainText. silverAmount
        /// feeds both the Daily and SplusG winner counts, goldenAmount feeds the Double count, and
        /// the one prize value fills all three second-prize texts. Counts print as a plus sign with
        /// no grouping, so 1500 becomes +1500. Prizes print as the short format followed by the
        /// word each.
        /// </summary>
        public void SetCurrentAdditionalWinners(long silverAmount, long goldenAmount, long prize)
        {
            this._dailyAdditionalSilverWinners.TextRenderer.Text = FormatAdditionalWinner(silverAmount);
            this._doubleAdditionalWinners.TextRenderer.Text = FormatAdditionalWinner(goldenAmount);
            this._mainSceneSecondPrize.TextLineRenderer.Text = FormatSecondPrize(prize);
            this._doubleSceneSecondPrize.TextLineRenderer.Text = FormatSecondPrize(prize);
            this._splusGAdditionalSilverWinners.TextRenderer.Text = FormatAdditionalWinner(silverAmount);
            this._splusGSecondPrize.TextRenderer.Text = FormatSecondPrize(prize);
        }

        /// <summary>
        /// The letters o and n are not .NET date format specifiers, so they pass through as literal
        /// text. MMM dd gives the abbreviated month and day, and HH:mm a 24-hour time, all in the
        /// current culture.
        /// </summary>
        public void SetGoldenDrawDate(DateTime dateTime)
        {
            this._goldenDrawDate.TextRenderer.Text = dateTime.ToString("on MMM dd, HH:mm");
        }

        /// <summary>
        /// Builds the same plus-and-short-format text as the second prize, here by string
        /// concatenation.
        /// </summary>
        public void SetLastResultThirdTicket(long prize)
        {
            this._drawThirdPrize.TextRenderer.Text = "+" + this._formatter.ToShortFormat(prize);
        }

        /// <summary>
        /// The count uses FormatAdditionalWinner, a plain plus sign, while the prize uses N0. So
        /// 1200 winners and 1200 coins print as +1200 and +1,200.
        /// </summary>
        public void SetLastResultAdditionalWinners(long count, long prize)
        {
            this._additionalWinners.TextRenderer.Text = FormatAdditionalWinner(count);
            this._additionalWin.TextRenderer.Text = $"+{prize:N0}";
        }

        /// <summary>
        /// idx and count are printed as given, so 3 and 10 show as (3/10); a caller holding a
        /// zero-based index must add one itself. The id is applied through ChangeText to the
        /// collection of every TicketNumber node under BigTicketType, which InitializeComponents
        /// gathered with FindAllById.
        /// </summary>
        public void SetCurrentTicketInfo(string id, int idx, int count)
        {
            this._ticketNumberQuantity.TextRenderer.Text = $"({idx}/{count})";
            this._bigTicketTypeTicketNumber.ChangeText(id);
        }

        /// <summary>
        /// SplusGGoldenPrize gets the full amount with a plus sign and grouping, while
        /// DoubleGoldenWin gets the short form with no plus sign.
        /// </summary>
        public void SetGoldenPrize(long amount)
        {
            this._splusGGoldenPrize.TextRenderer.Text = $"+{amount:N0}";
            this._doubleGoldenWin.TextRenderer.Text = _formatter.ToShortFormat(amount);
        }

        /// <summary>
        /// Writes the same TheWinner node as SetWinnerName but skips its 20-character cut, so a
        /// long name passed here is shown in full.
        /// </summary>
        public void SetAnotherWinnerInfo(string name)
        {
            this._theWinner.TextRenderer.Text = name;
        }

        /// <summary>
        /// Overwrites RaffleNumber with the bare id, which discards any date text set by
        /// SetRaffleNumber.
        /// </summary>
        public void SetResultRaffleNumber(long raffleId)
        {
            this._raffleNumber.TextRenderer.Text = raffleId.ToString();
        }

        /// <summary>
        /// The same amount fills three nodes: the Daily and SplusG texts get the grouped value with
        /// a plus sign, and the Double text gets the short form without one.
        /// </summary>
        public void SetSilverPrize(long amount)
        {
            this._dailySilverWin_1.TextRenderer.Text = $"+{amount:N0}";
            this._splusGSilverWin.TextRenderer.Text = $"+{amount:N0}";
            this._doubleSilverWin.TextRenderer.Text = _formatter.ToShortFormat(amount);
        }

        /// <summary>
        /// Prints the total without grouping, so 12000 shows as 12000.
        /// </summary>
        public void SetAllTicketsCount(long count)
        {
            this._btnTicketsValue.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// Only a count of exactly 1 selects the singular ending state; 0, negative values and
        /// anything above 1 select the plural one. The state event is sent before the number text
        /// changes.
        /// </summary>
        public void SetSilverTicketsCount(long count)
        {
            if (count == 1)
            {
                this.TicketTypeSilverEnding_Ticket();
            }
            else
            {
                this.TicketTypeSilverEnding_Tickets();
            }

            this._silverTicketsType.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// Same rule as SetSilverTicketsCount, applied to the nodes inside the golden type button.
        /// </summary>
        public void SetGoldenTicketsCount(long count)
        {
            if (count == 1)
            {
                this.TicketTypeGoldenEnding_Ticket();
            }
            else
            {
                this.TicketTypeGoldenEnding_Tickets();
            }

            this._goldenTicketsType.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// Stores the type before raising OnTicketTypeSelected, so handlers read the new
        /// SelectedTicketType. The event fires even when the same type is selected again.
        /// </summary>
        public void SelectTicketType(RaffleType raffleType)
        {
            this.SelectedTicketType = raffleType;
            OnTicketTypeSelected();
        }

        /// <summary>
        /// Raises OnDrawTypeSelected only when the new result differs from the stored one under !=
        /// and is not null. Passing null clears DrawResult without notifying anyone. Passing the
        /// current result again does nothing, so a repeated selection never notifies handlers
        /// twice.
        /// </summary>
        public void ShowDrawResult(DrawResult drawResult)
        {
            if (DrawResult != drawResult)
            {
                DrawResult = drawResult;
                if (drawResult != null)
                {
                    OnDrawTypeSelected();
                }
            }
        }

        /// <summary>
        /// Switches the winning, second and third ticket nodes to their golden state together.
        /// SetupForSilverRaffle is the silver counterpart, and neither method touches the texts
        /// written by the SetLastResult methods.
        /// </summary>
        public void SetupForGoldenRaffle()
        {
            this.DrawWinningTicket_Golden();
            this.DrawSecondTicket_Golden();
            this.DrawThirdTicket_Golden();
        }

        public void SetupForSilverRaffle()
        {
            this.DrawWinningTicket_Silver();
            this.DrawSecondTicket_Silver();
            this.DrawThirdTicket_Silver();
        }

        /// <summary>
        /// Fills the whole result screen from one draw result and stores it without raising
        /// OnDrawTypeSelected. Win or lose depends on whether Wins has any entry, and Wins must not
        /// be null because LINQ throws on a null source. The method then writes winning tickets,
        /// raffle number, coin reward, winner name and the three prize lines.
        /// </summary>
        public void SetupFromDrawResult(DrawResult result)
        {
            DrawResult = result;
            if (result.Wins.Any())
            {
                this.Result_Win();
            }
            else
            {
                this.Result_Lose();
            }

            // A first place anywhere in Wins selects the main-win title. Otherwise the multi-win
            // title is used, including when Wins is empty.
            if (result.Wins.Any(w => w.Place == 1))
            {
                this.TitleWinResult_MainWin();
            }
            else
            {
                this.TitleWinResult_MultiWin();
            }

            // Wins is ordered by place and cut to three tickets. Places 5, 2, 9 and 1 pass the
            // tickets of places 1, 2 and 5, so from here SetWinningTickets always takes its
            // per-ticket path, never the summary of more than three.
            SetWinningTickets(result.RaffleType, result.Wins.OrderBy(w => w.Place).Select(w => w.Ticket).Take(3).ToArray());
            // The place-1 winner is fetched once and reused for the name, ticket and prize; places
            // 2 and 3 are read only for their prize values.
            var winnerInfo = result.GetWinnerByPlace(1);
            // Uses SetRaffleNumber, so the RaffleNumber text ends up holding the id and the date
            // rather than the bare id.
            SetRaffleNumber(result.RaffleId, result.DrawTime);
            SetDrawRewardCoins(result.GetCoinsReward());
            SetWinnerName(winnerInfo.Name, winnerInfo.Ticket);
            SetLastResultFirstTicket(winnerInfo.Ticket, winnerInfo.Prize, result.RaffleType);
            SetLastResultSecondTicket(result.GetWinnerByPlace(2).Prize);
            SetLastResultThirdTicket(result.GetWinnerByPlace(3).Prize);
            SetLastResultAdditionalWinners(result.AdditionalWinners, result.AdditionalPrize);
        }

        /// <summary>
        /// Stores a new task source, then starts the transition by sending play. The returned task
        /// completes when the transition node emits changeTransitionState and OnStateTransition
        /// sets the result. The source is created with default options, so continuations on the
        /// task may run inline inside that scene event callback.
        /// </summary>
        public Task AnimateStateTransition()
        {
            this._stateTransitionAnimation = new TaskCompletionSource<bool>();
            this.TransitionAnim_Play();

            return this._stateTransitionAnimation.Task;
        }

        /// <summary>
        /// Only the draw times of the two results are used. Each becomes abbreviated weekday,
        /// abbreviated month, day and year in the current culture, a different field order from
        /// SetRaffleNumber. Both arguments are read directly, so neither may be null.
        /// </summary>
        public void SetDrawResults(DrawResult silverDraw, DrawResult goldenDraw)
        {
            Func<DateTime, string> format = dateTime => dateTime.ToString("ddd, MMM dd yyyy");
            this._silverRaffleDate.TextRenderer.Text = format(silverDraw.DrawTime);
            this._goldenRaffleDate.TextRenderer.Text = format(goldenDraw.DrawTime);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called by the event filter registered in the constructor. Before the first
        /// AnimateStateTransition call the field is null, so a transition event that arrives then
        /// is ignored.
        /// </summary>
        void OnStateTransition()
        {
            if (this._stateTransitionAnimation != null)
            {
                this._stateTransitionAnimation.SetResult(true);
            }
        }

        /// <summary>
        /// Passes the span as ticks, together with the plural and singular day resources and a
        /// TimeSpan pattern. The colons in the pattern are escaped because TimeSpan custom formats
        /// treat an unescaped colon as invalid rather than as a literal.
        /// </summary>
        static string FormatTime(TimeSpan timeSpan)
        {
            return TimeFormatter.FormatTimeToEnd(
                timeSpan.Ticks,
                AppResources.Raffles_Timer_Days,
                AppResources.Raffles_Timer_Day,
                @"hh\:mm\:ss");
        }

        /// <summary>
        /// Adds a plus sign with no grouping, so 42 gives +42 and 0 gives +0.
        /// </summary>
        static string FormatAdditionalWinner(long amount)
        {
            return $"+{amount}";
        }

        /// <summary>
        /// An instance method because it needs _formatter; it appends the word each after the
        /// short-formatted value.
        /// </summary>
        string FormatSecondPrize(long value)
        {
            return $"{_formatter.ToShortFormat(value)} each";
        }
        #endregion

        #region StateControls

        /// <summary>
        /// Each state-control method sends one string event to one node's state machine. The
        /// strings must match names defined in the scene resource, since nothing here checks them.
        /// The methods hold no state, so calling one again simply resends the event. Bg moves
        /// between default, winTransition and win.
        /// </summary>
        public void Bg_Default()
        {
            this._bg.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Bg_WinTransition()
        {
            this._bg.StateMachine.SendEvent(new ParamEvent<string>("winTransition"));
        }

        public void Bg_Win()
        {
            this._bg.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        /// <summary>
        /// These MainScene events choose the active screen: main, ticket type, draw type, tickets
        /// and their transition, disabled, last draw with its animation, and result. The order of
        /// screens is decided entirely by which of these the caller sends.
        /// </summary>
        public void MainScene_Main()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("Main"));
        }

        public void MainScene_TicketsType()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("TicketsType"));
        }

        public void MainScene_DrawType()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("DrawType"));
        }

        public void MainScene_TicketsTransition()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("TicketsTransition"));
        }

        public void MainScene_Tickets()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("Tickets"));
        }

        public void MainScene_RafflesDisable()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("RafflesDisable"));
        }

        public void MainScene_SeeLastDrawAnimation()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("SeeLastDrawAnimation"));
        }

        public void MainScene_SeeLastDraw()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("SeeLastDraw"));
        }

        public void MainScene_Result()
        {
            this._mainScene.StateMachine.SendEvent(new ParamEvent<string>("Result"));
        }

        /// <summary>
        /// MainText holds the timer, date and prize texts filled by the Set methods; these events
        /// change its state without touching that text.
        /// </summary>
        public void MainText_Silver()
        {
            this._mainText.StateMachine.SendEvent(new ParamEvent<string>("Silver"));
        }

        public void MainText_MainSilverAndGolden()
        {
            this._mainText.StateMachine.SendEvent(new ParamEvent<string>("MainSilverAndGolden"));
        }

        public void MainText_DoubleDraw()
        {
            this._mainText.StateMachine.SendEvent(new ParamEvent<string>("DoubleDraw"));
        }

        /// <summary>
        /// Button nodes receive hover, up and, for some, dis events. The two hover variants are
        /// separate state names in the scene, and the same pattern repeats for the other buttons
        /// below.
        /// </summary>
        public void BtnBack_NoSoundHover()
        {
            this._btnBack.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BtnBack_YesSoundHover()
        {
            this._btnBack.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void BtnBack_Up()
        {
            this._btnBack.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnBack_Dis()
        {
            this._btnBack.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// Sent in golden or silver form by SetupForGoldenRaffle and SetupForSilverRaffle,
        /// alongside the winning and third ticket nodes.
        /// </summary>
        public void DrawSecondTicket_Golden()
        {
            this._drawSecondTicket.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void DrawSecondTicket_Silver()
        {
            this._drawSecondTicket.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        /// <summary>
        /// GoldenType is the same node exposed as GoldenTicketTypeButton; these events change only
        /// its button visuals, not the count text inside it.
        /// </summary>
        public void GoldenType_NoSoundHover()
        {
            this._goldenType.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void GoldenType_YesSoundHover()
        {
            this._goldenType.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void GoldenType_Up()
        {
            this._goldenType.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// SetGoldenTicketsCount sends ticket for a count of exactly one and tickets for any other
        /// count.
        /// </summary>
        public void TicketTypeGoldenEnding_Tickets()
        {
            this._ticketTypeGoldenEnding.StateMachine.SendEvent(new ParamEvent<string>("tickets"));
        }

        public void TicketTypeGoldenEnding_Ticket()
        {
            this._ticketTypeGoldenEnding.StateMachine.SendEvent(new ParamEvent<string>("ticket"));
        }

        /// <summary>
        /// SilverType is the node behind SilverTicketTypeButton and follows the same event pattern
        /// as the golden button.
        /// </summary>
        public void SilverType_NoSoundHover()
        {
            this._silverType.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void SilverType_YesSoundHover()
        {
            this._silverType.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void SilverType_Up()
        {
            this._silverType.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// SetSilverTicketsCount picks between these two endings in the same way as the golden
        /// pair.
        /// </summary>
        public void TicketTypeSilverEnding_Tickets()
        {
            this._ticketTypeSilverEnding.StateMachine.SendEvent(new ParamEvent<string>("tickets"));
        }

        public void TicketTypeSilverEnding_Ticket()
        {
            this._ticketTypeSilverEnding.StateMachine.SendEvent(new ParamEvent<string>("ticket"));
        }

        /// <summary>
        /// The two draw-type buttons hold the raffle dates written by SetDrawResults, and take the
        /// same hover and up events as the other buttons.
        /// </summary>
        public void DrawGoldenType_NoSoundHover()
        {
            this._drawGoldenType.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void DrawGoldenType_YesSoundHover()
        {
            this._drawGoldenType.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void DrawGoldenType_Up()
        {
            this._drawGoldenType.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void DrawSilverType_NoSoundHover()
        {
            this._drawSilverType.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void DrawSilverType_YesSoundHover()
        {
            this._drawSilverType.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void DrawSilverType_Up()
        {
            this._drawSilverType.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// TicketOpen is the widget exposed as TicketsControlNode. Its next and previous events are
        /// separate from the next and previous button nodes, so the caller decides when to send
        /// them after a press.
        /// </summary>
        public void TicketOpen_Default()
        {
            this._ticketOpen.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void TicketOpen_Static()
        {
            this._ticketOpen.StateMachine.SendEvent(new ParamEvent<string>("static"));
        }

        public void TicketOpen_Next()
        {
            this._ticketOpen.StateMachine.SendEvent(new ParamEvent<string>("next"));
        }

        public void TicketOpen_Previous()
        {
            this._ticketOpen.StateMachine.SendEvent(new ParamEvent<string>("previous"));
        }

        public void TicketOpen_TicketOpen()
        {
            this._ticketOpen.StateMachine.SendEvent(new ParamEvent<string>("TicketOpen"));
        }

        /// <summary>
        /// Fifteen small ticket nodes, numbered 0 through 14, each switch between golden and silver
        /// on their own. No method here maps an index to a node, so a caller colouring them by
        /// position must call the matching numbered method.
        /// </summary>
        public void SmallTicketType_13_Golden()
        {
            this._smallTicketType_13.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_13_Silver()
        {
            this._smallTicketType_13.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_12_Golden()
        {
            this._smallTicketType_12.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_12_Silver()
        {
            this._smallTicketType_12.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_11_Golden()
        {
            this._smallTicketType_11.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_11_Silver()
        {
            this._smallTicketType_11.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_10_Golden()
        {
            this._smallTicketType_10.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_10_Silver()
        {
            this._smallTicketType_10.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_9_Golden()
        {
            this._smallTicketType_9.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_9_Silver()
        {
            this._smallTicketType_9.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_8_Golden()
        {
            this._smallTicketType_8.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_8_Silver()
        {
            this._smallTicketType_8.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_7_Golden()
        {
            this._smallTicketType_7.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_7_Silver()
        {
            this._smallTicketType_7.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_6_Golden()
        {
            this._smallTicketType_6.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_6_Silver()
        {
            this._smallTicketType_6.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_5_Golden()
        {
            this._smallTicketType_5.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_5_Silver()
        {
            this._smallTicketType_5.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_4_Golden()
        {
            this._smallTicketType_4.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_4_Silver()
        {
            this._smallTicketType_4.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_3_Golden()
        {
            this._smallTicketType_3.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_3_Silver()
        {
            this._smallTicketType_3.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_2_Golden()
        {
            this._smallTicketType_2.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_2_Silver()
        {
            this._smallTicketType_2.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_1_Golden()
        {
            this._smallTicketType_1.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_1_Silver()
        {
            this._smallTicketType_1.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_0_Golden()
        {
            this._smallTicketType_0.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_0_Silver()
        {
            this._smallTicketType_0.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void SmallTicketType_14_Golden()
        {
            this._smallTicketType_14.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void SmallTicketType_14_Silver()
        {
            this._smallTicketType_14.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        /// <summary>
        /// The big ticket node also contains the TicketNumber texts that SetCurrentTicketInfo
        /// fills; switching its type does not change those texts.
        /// </summary>
        public void BigTicketType_Golden()
        {
            this._bigTicketType.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void BigTicketType_Silver()
        {
            this._bigTicketType.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        /// <summary>
        /// The previous and next ticket buttons both have a dis event in addition to hover and up.
        /// </summary>
        public void BtnPreviousTicket_NoSoundHover()
        {
            this._btnPreviousTicket.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BtnPreviousTicket_YesSoundHover()
        {
            this._btnPreviousTicket.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void BtnPreviousTicket_Up()
        {
            this._btnPreviousTicket.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnPreviousTicket_Dis()
        {
            this._btnPreviousTicket.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        public void BtnNextTicket_NoSoundHover()
        {
            this._btnNextTicket.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BtnNextTicket_YesSoundHover()
        {
            this._btnNextTicket.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void BtnNextTicket_Up()
        {
            this._btnNextTicket.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnNextTicket_Dis()
        {
            this._btnNextTicket.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// Sent together with the second and third ticket events by the two SetupFor methods. The
        /// ticket number text under this node is written separately by SetLastResultFirstTicket.
        /// </summary>
        public void DrawWinningTicket_Golden()
        {
            this._drawWinningTicket.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void DrawWinningTicket_Silver()
        {
            this._drawWinningTicket.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void DrawThirdTicket_Golden()
        {
            this._drawThirdTicket.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        public void DrawThirdTicket_Silver()
        {
            this._drawThirdTicket.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        /// <summary>
        /// SetupFromDrawResult chooses win when the result has any win and lose otherwise.
        /// </summary>
        public void Result_Win()
        {
            this._result.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Result_Lose()
        {
            this._result.StateMachine.SendEvent(new ParamEvent<string>("lose"));
        }

        /// <summary>
        /// SetupFromDrawResult chooses mainWin when any win has place 1 and multiWin otherwise.
        /// </summary>
        public void TitleWinResult_MainWin()
        {
            this._titleWinResult.StateMachine.SendEvent(new ParamEvent<string>("mainWin"));
        }

        public void TitleWinResult_MultiWin()
        {
            this._titleWinResult.StateMachine.SendEvent(new ParamEvent<string>("multiWin"));
        }

        /// <summary>
        /// SetWinningTickets turns this on for more than three tickets and off for three or fewer.
        /// </summary>
        public void More3WinningTickets_Off()
        {
            this._more3WinningTickets.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        public void More3WinningTickets_On()
        {
            this._more3WinningTickets.StateMachine.SendEvent(new ParamEvent<string>("on"));
        }

        /// <summary>
        /// Used only on the summary path of SetWinningTickets, where any type other than Silver
        /// counts as golden.
        /// </summary>
        public void WinnersTicketType_Silver()
        {
            this._winnersTicketType.StateMachine.SendEvent(new ParamEvent<string>("silver"));
        }

        public void WinnersTicketType_Golden()
        {
            this._winnersTicketType.StateMachine.SendEvent(new ParamEvent<string>("golden"));
        }

        /// <summary>
        /// btnCollect and btnFeelingLucky each accept the same four events, which name the child
        /// button to show. Those child buttons are separate nodes with their own up events below.
        /// </summary>
        public void BtnCollect_BtnSeeFullResult()
        {
            this._btnCollect.StateMachine.SendEvent(new ParamEvent<string>("BtnSeeFullResult"));
        }

        public void BtnCollect_BtnCollect()
        {
            this._btnCollect.StateMachine.SendEvent(new ParamEvent<string>("BtnCollect"));
        }

        public void BtnCollect_BtnOk()
        {
            this._btnCollect.StateMachine.SendEvent(new ParamEvent<string>("BtnOk"));
        }

        public void BtnCollect_BtnFeelingLuck()
        {
            this._btnCollect.StateMachine.SendEvent(new ParamEvent<string>("BtnFeelingLuck"));
        }

        /// <summary>
        /// These up events go to the child buttons found inside btnCollect, not to the group node
        /// itself.
        /// </summary>
        public void BtnCollectBtnSeeFullResult_Up()
        {
            this._btnCollectBtnSeeFullResult.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnCollectBtnCollect_Up()
        {
            this._btnCollectBtnCollect.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnCollectBtnOk_Up()
        {
            this._btnCollectBtnOk.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnCollectBtnFeelingLuck_Up()
        {
            this._btnCollectBtnFeelingLuck.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// The feeling-lucky group takes the same four events as the collect group, but is a
        /// separate node found under Result.
        /// </summary>
        public void BtnFeelingLucky_BtnSeeFullResult()
        {
            this._btnFeelingLucky.StateMachine.SendEvent(new ParamEvent<string>("BtnSeeFullResult"));
        }

        public void BtnFeelingLucky_BtnCollect()
        {
            this._btnFeelingLucky.StateMachine.SendEvent(new ParamEvent<string>("BtnCollect"));
        }

        public void BtnFeelingLucky_BtnOk()
        {
            this._btnFeelingLucky.StateMachine.SendEvent(new ParamEvent<string>("BtnOk"));
        }

        public void BtnFeelingLucky_BtnFeelingLuck()
        {
            this._btnFeelingLucky.StateMachine.SendEvent(new ParamEvent<string>("BtnFeelingLuck"));
        }

        /// <summary>
        /// Up events for the child buttons found inside btnFeelingLucky, matching the collect
        /// group's four children.
        /// </summary>
        public void BtnFeelingLuckyBtnSeeFullResult_Up()
        {
            this._btnFeelingLuckyBtnSeeFullResult.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnFeelingLuckyBtnCollect_Up()
        {
            this._btnFeelingLuckyBtnCollect.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnFeelingLuckyBtnOk_Up()
        {
            this._btnFeelingLuckyBtnOk.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnFeelingLuckyBtnFeelingLuck_Up()
        {
            this._btnFeelingLuckyBtnFeelingLuck.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// The result screen's back button is the node behind ResultsBackButton, distinct from the
        /// MainScene back button even though both have the id btnBack.
        /// </summary>
        public void ResultbtnBack_NoSoundHover()
        {
            this._resultbtnBack.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void ResultbtnBack_YesSoundHover()
        {
            this._resultbtnBack.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void ResultbtnBack_Up()
        {
            this._resultbtnBack.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void ResultbtnBack_Dis()
        {
            this._resultbtnBack.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// play is also sent by AnimateStateTransition. Sending it through this method starts the
        /// animation without storing a new task source.
        /// </summary>
        public void TransitionAnim_Off()
        {
            this._transitionAnim.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        public void TransitionAnim_Play()
        {
            this._transitionAnim.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        /// <summary>
        /// ButtonsCount contains the my-tickets and get-more buttons. These three events choose
        /// between them or disable the buttons.
        /// </summary>
        public void ButtonsCount_MyTickets()
        {
            this._buttonsCount.StateMachine.SendEvent(new ParamEvent<string>("MyTickets"));
        }

        public void ButtonsCount_GetTickets()
        {
            this._buttonsCount.StateMachine.SendEvent(new ParamEvent<string>("GetTickets"));
        }

        public void ButtonsCount_BtnDisable()
        {
            this._buttonsCount.StateMachine.SendEvent(new ParamEvent<string>("btnDisable"));
        }

        /// <summary>
        /// BtnMyTicket contains the total-ticket text set by SetAllTicketsCount; these events
        /// change only the button visuals.
        /// </summary>
        public void BtnMyTicket_NoSoundHover()
        {
            this._btnMyTicket.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BtnMyTicket_YesSoundHover()
        {
            this._btnMyTicket.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void BtnMyTicket_Up()
        {
            this._btnMyTicket.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// GetMoreBtn is the node behind MoreTicketsButton, with a dis event like the back and
        /// ticket navigation buttons.
        /// </summary>
        public void GetMoreBtn_NoSoundHover()
        {
            this._getMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void GetMoreBtn_YesSoundHover()
        {
            this._getMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void GetMoreBtn_Up()
        {
            this._getMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void GetMoreBtn_Dis()
        {
            this._getMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// Hover and up events for the close button, whose click the constructor already routes to
        /// DoClose.
        /// </summary>
        public void CloseBtn_NoSoundHover()
        {
            this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void CloseBtn_YesSoundHover()
        {
            this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void CloseBtn_Up()
        {
            this._closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// LucySpine is the parent of the three Lucy nodes; its four events are independent of the
        /// events each child accepts below.
        /// </summary>
        public void LucySpine_Idle()
        {
            this._lucySpine.StateMachine.SendEvent(new ParamEvent<string>("idle"));
        }

        public void LucySpine_Draw()
        {
            this._lucySpine.StateMachine.SendEvent(new ParamEvent<string>("draw"));
        }

        public void LucySpine_Win()
        {
            this._lucySpine.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void LucySpine_Lose()
        {
            this._lucySpine.StateMachine.SendEvent(new ParamEvent<string>("lose"));
        }

        /// <summary>
        /// Each Lucy node has its own set of states, each with a repeat variant whose name ends in
        /// _repeat, so the exact string differs per node.
        /// </summary>
        public void Lucy_0_Default()
        {
            this._lucy_0.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Lucy_0_Idle()
        {
            this._lucy_0.StateMachine.SendEvent(new ParamEvent<string>("idle"));
        }

        public void Lucy_0_IdleRepeat()
        {
            this._lucy_0.StateMachine.SendEvent(new ParamEvent<string>("idle_repeat"));
        }

        public void Lucy_1_Default()
        {
            this._lucy_1.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Lucy_1_WinNoBlink()
        {
            this._lucy_1.StateMachine.SendEvent(new ParamEvent<string>("winNoBlink"));
        }

        public void Lucy_1_WinNoBlinkRepeat()
        {
            this._lucy_1.StateMachine.SendEvent(new ParamEvent<string>("winNoBlink_repeat"));
        }

        public void Lucy_2_Default()
        {
            this._lucy_2.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Lucy_2_Jump()
        {
            this._lucy_2.StateMachine.SendEvent(new ParamEvent<string>("jump"));
        }

        public void Lucy_2_JumpRepeat()
        {
            this._lucy_2.StateMachine.SendEvent(new ParamEvent<string>("jump_repeat"));
        }

        /// <summary>
        /// default and open are also sent by the handlers the constructor attaches to the info and
        /// close-info buttons; off is available only through this method.
        /// </summary>
        public void InfoBtnStates_Default()
        {
            this._infoBtnStates.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void InfoBtnStates_Open()
        {
            this._infoBtnStates.StateMachine.SendEvent(new ParamEvent<string>("open"));
        }

        public void InfoBtnStates_Off()
        {
            this._infoBtnStates.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        /// <summary>
        /// Hover and up events for the info button; its click is already wired to
        /// InfoBtnStates_Open.
        /// </summary>
        public void InfoBtn_NoSoundHover()
        {
            this._infoBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void InfoBtn_YesSoundHover()
        {
            this._infoBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void InfoBtn_Up()
        {
            this._infoBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// Hover and up events for the close-info button; its click is already wired to
        /// InfoBtnStates_Default.
        /// </summary>
        public void CloseInfoBtn_NoSoundHover()
        {
            this._closeInfoBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void CloseInfoBtn_YesSoundHover()
        {
            this._closeInfoBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void CloseInfoBtn_Up()
        {
            this._closeInfoBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// The learn-more and draw-results buttons sit inside the info panel and are exposed to the
        /// caller for their clicks.
        /// </summary>
        public void InfoLearnMoreBtn_NoSoundHover()
        {
            this._infoLearnMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void InfoLearnMoreBtn_YesSoundHover()
        {
            this._infoLearnMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void InfoLearnMoreBtn_Up()
        {
            this._infoLearnMoreBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void InfoDrawResultsBtn_NoSoundHover()
        {
            this._infoDrawResultsBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void InfoDrawResultsBtn_YesSoundHover()
        {
            this._infoDrawResultsBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void InfoDrawResultsBtn_Up()
        {
            this._infoDrawResultsBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// LastDrawButton is the container that shows or hides the whole control; BtnSeeLastDraw
        /// inside it takes its own button events.
        /// </summary>
        public void LastDrawButton_Hide()
        {
            this._lastDrawButton.StateMachine.SendEvent(new ParamEvent<string>("hide"));
        }

        public void LastDrawButton_Show()
        {
            this._lastDrawButton.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        public void BtnSeeLastDraw_NoSoundHover()
        {
            this._btnSeeLastDraw.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void BtnSeeLastDraw_YesSoundHover()
        {
            this._btnSeeLastDraw.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        /// <summary>
        /// This event name starts with an uppercase letter, unlike the other button events, and
        /// must match the scene in that form.
        /// </summary>
        public void BtnSeeLastDraw_Click()
        {
            this._btnSeeLastDraw.StateMachine.SendEvent(new ParamEvent<string>("Click"));
        }

        public void BtnSeeLastDraw_Up()
        {
            this._btnSeeLastDraw.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BtnSeeLastDraw_Dis()
        {
            this._btnSeeLastDraw.StateMachine.SendEvent(new ParamEvent<string>("dis"));
        }

        /// <summary>
        /// The sounds node has off, draw, win and lose states, paralleling the LucySpine events.
        /// </summary>
        public void Sounds_Off()
        {
            this._sounds.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }

        public void Sounds_Draw()
        {
            this._sounds.StateMachine.SendEvent(new ParamEvent<string>("draw"));
        }

        public void Sounds_Win()
        {
            this._sounds.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }

        public void Sounds_Lose()
        {
            this._sounds.StateMachine.SendEvent(new ParamEvent<string>("lose"));
        }

        /// <summary>
        /// Background sound has only a loop state and an off state.
        /// </summary>
        public void BgSound_BgLoop()
        {
            this._bgSound.StateMachine.SendEvent(new ParamEvent<string>("bgLoop"));
        }

        public void BgSound_Off()
        {
            this._bgSound.StateMachine.SendEvent(new ParamEvent<string>("off"));
        }
        #endregion

        #region Fields
        /// <summary>
        /// Used only in SetWinningTickets to create ticket views that the pool does not yet have.
        /// </summary>
        readonly UIFactory _uiFactory;

		/// <summary>
		/// The pool of ticket views in creation order. It grows to the largest ticket count of
		/// three or fewer ever shown and never shrinks.
		/// </summary>
		readonly List<RaffleTicketView> _ticketViews = new List<RaffleTicketView>();
	    /// <summary>
	    /// Replaced on each AnimateStateTransition call and completed by OnStateTransition; null
	    /// until the first call.
	    /// </summary>
	    TaskCompletionSource<bool> _stateTransitionAnimation;
		/// <summary>
		/// Shared by every short-format text in the class: second and third prizes, the Double
		/// prize texts and FormatSecondPrize.
		/// </summary>
		readonly NumberShortFormatter _formatter = new NumberShortFormatter();
        #endregion

        /// <summary>
        /// A static showing behavior shared by every instance, combining the OpeningInactivated and
        /// AutoHiding flags with a bitwise or.
        /// </summary>
        public static readonly IShowingBehavior<AbstractNode> ShowingBehavior =
            new ViewContext.GenericShowingBehavior<AbstractNode>
            {
                Flags = ViewContext.ShowingBehaviorOptions.OpeningInactivated | ViewContext.ShowingBehaviorOptions.AutoHiding
            };

        #region Scene nodes
        /// <summary>
        /// Scene node fields are public and writable, but in this class only InitializeComponents
        /// assigns them; they stay null until it runs.
        /// </summary>
        public ControlNode _bg;
        public ControlNode _mainScene;
        public ControlNode _transitionAnim;
        public ControlNode _buttonsCount;
        public ButtonNode _closeBtn;
        public ControlNode _lucySpine;
        public ControlNode _infoBtnStates;
        public ControlNode _lastDrawButton;
        public ControlNode _sounds;
        public ControlNode _bgSound;
        public ControlNode _mainText;
        public ButtonNode _btnBack;
        public ControlNode _drawSecondTicket;
        public ButtonNode _goldenType;
        public ButtonNode _silverType;
        public ButtonNode _drawGoldenType;
        public ButtonNode _drawSilverType;
        /// <summary>
        /// The only WidgetNode here; it contains the small and big ticket nodes and the ticket
        /// position text.
        /// </summary>
        public WidgetNode _ticketOpen;
        public ButtonNode _btnPreviousTicket;
        public ButtonNode _btnNextTicket;
        public ControlNode _drawWinningTicket;
        public MultilineBitmapTextNode _additionalWin;
        public MultilineBitmapTextNode _additionalWinners;
        public BitmapTextNode _drawThirdPrize;
        public BitmapTextNode _drawSecondPrize;
        public BitmapTextNode _drawMainPrize;
        public ControlNode _drawThirdTicket;
        public ControlNode _result;
        public ButtonNode _btnMyTicket;
        public ButtonNode _getMoreBtn;
        public ControlNode _lucy_0;
        public ControlNode _lucy_1;
        public ControlNode _lucy_2;
        public ButtonNode _infoBtn;
        public ButtonNode _closeInfoBtn;
        public ButtonNode _infoLearnMoreBtn;
        public ButtonNode _infoDrawResultsBtn;
        public ButtonNode _btnSeeLastDraw;
        public BitmapTextNode _timerTxt;
        public BitmapTextNode _goldenDrawDate;
        public MultilineBitmapTextNode _dailyAdditionalSilverWinners;
        public BitmapTextNode _mainSceneSecondPrize;
        public BitmapTextNode _dailySilverWin_1;
        public MultilineBitmapTextNode _splusGAdditionalSilverWinners;
        public BitmapTextNode _splusGSecondPrize;
        public BitmapTextNode _splusGGoldenPrize;
        public MultilineBitmapTextNode _doubleAdditionalWinners;
        public BitmapTextNode _doubleSceneSecondPrize;
        public BitmapTextNode _splusGSilverWin;
        public BitmapTextNode _doubleGoldenWin;
        public BitmapTextNode _doubleSilverWin;
        public MultilineBitmapTextNode _goldenTicketsType;
        public ControlNode _ticketTypeGoldenEnding;
        public MultilineBitmapTextNode _silverTicketsType;
        public ControlNode _ticketTypeSilverEnding;
        public MultilineBitmapTextNode _goldenRaffleDate;
        public MultilineBitmapTextNode _silverRaffleDate;
        public ControlNode _smallTicketType_13;
        public ControlNode _smallTicketType_12;
        public ControlNode _smallTicketType_11;
        public ControlNode _smallTicketType_10;
        public ControlNode _smallTicketType_9;
        public ControlNode _smallTicketType_8;
        public ControlNode _smallTicketType_7;
        public ControlNode _smallTicketType_6;
        public ControlNode _smallTicketType_5;
        public ControlNode _smallTicketType_4;
        public ControlNode _smallTicketType_3;
        public ControlNode _smallTicketType_2;
        public ControlNode _smallTicketType_1;
        public ControlNode _smallTicketType_0;
        public ControlNode _smallTicketType_14;
        public ControlNode _bigTicketType;
        public BitmapTextNode _ticketNumberQuantity;
        public BitmapTextNode _drawGoldenWinningTicketNumber;
        public BitmapTextNode _drawSilverWinningTicketNumber;
        public MultilineBitmapTextNode _raffleNumber;
        public BitmapTextNode _totalWin;
        public BitmapTextNode _coins;
        public ControlNode _titleWinResult;
        /// <summary>
        /// The only TtfTextNode in the class; both SetWinnerName and SetAnotherWinnerInfo write to
        /// it.
        /// </summary>
        public TtfTextNode _theWinner;
        /// <summary>
        /// The layout group into which SetWinningTickets adds every new ticket view; it is found
        /// under the Result node.
        /// </summary>
        public LayoutGroupNode _bonusesContainer;
        public ControlNode _more3WinningTickets;
        public ControlNode _btnCollect;
        public ControlNode _btnFeelingLucky;
        public ButtonNode _resultbtnBack;
        public MultilineBitmapTextNode _btnTicketsValue;
        /// <summary>
        /// Mesh and skinner nodes of the three animated figures, each searched by id inside the
        /// Lucy node that contains it.
        /// </summary>
        public TexturedSkinnerNode _hairback_1;
        public TexturedSkinnerNode _foot_1_l;
        public TexturedSkinnerNode _foot_1_r;
        public TexturedSkinnerNode _skirt_1;
        public TexturedSkinnerNode _shoulder_1_r;
        public TexturedSkinnerNode _shoulder_1_l;
        public TexturedSkinnerNode _body2_1;
        public TexturedMeshNode _face_1;
        public TexturedSkinnerNode _arm_1_r;
        public TexturedSkinnerNode _arm_1_l;
        public TexturedSkinnerNode _arm_12_l;
        public TexturedMeshNode _arm_13_l;
        public TexturedMeshNode _arm_14_l;
        public TexturedMeshNode _arm_15_l;
        public TexturedMeshNode _arm_16_l;
        public TexturedMeshNode _arm_17_l;
        public TexturedSkinnerNode _hair_1_2;
        public TexturedSkinnerNode _hair_1;
        public TexturedSkinnerNode _arm_12_r;
        public TexturedSkinnerNode _curl_1;
        public TexturedSkinnerNode _hair_back2;
        public TexturedSkinnerNode _footr2;
        public TexturedSkinnerNode _footl;
        public TexturedSkinnerNode _skirt;
        public TexturedSkinnerNode _armL;
        public TexturedSkinnerNode _armr;
        public TexturedSkinnerNode _body;
        public TexturedMeshNode _head;
        public TexturedSkinnerNode _brushR;
        public TexturedSkinnerNode _brushL;
        public TexturedMeshNode _l_b_00000;
        public TexturedMeshNode _l_b_00001;
        public TexturedMeshNode _l_b_00002;
        public TexturedMeshNode _l_b_00003;
        public TexturedMeshNode _blink_r_00000;
        public TexturedMeshNode _blink_r_00001;
        public TexturedMeshNode _blink_r_00002;
        public TexturedMeshNode _blink_r_00003;
        public TexturedMeshNode _eyeL;
        public TexturedMeshNode _eyer;
        public TexturedSkinnerNode _hairL;
        public TexturedSkinnerNode _hairR;
        public TexturedSkinnerNode _locon;
        public TexturedSkinnerNode _hairback_3;
        public TexturedSkinnerNode _footr_3;
        public TexturedSkinnerNode _footl_3;
        public TexturedSkinnerNode _skirt_3;
        public TexturedSkinnerNode _shoulderl_3;
        public TexturedSkinnerNode _shoulderr_3;
        public TexturedSkinnerNode _armr_3;
        public TexturedSkinnerNode _body_3;
        public TexturedMeshNode _fase_3;
        public TexturedSkinnerNode _hairr_3;
        public TexturedSkinnerNode _hairl_3;
        public TexturedSkinnerNode _arml_3;
        public TexturedSkinnerNode _curl_3;
        /// <summary>
        /// The three root containers share the id root and are distinguished only by the Lucy node
        /// searched.
        /// </summary>
        public ContainerNode _lucy_0root;
        public ContainerNode _lucy_1root;
        public ContainerNode _lucy_2root;
        public MultilineBitmapTextNode _amountWinningTickets;
        public ControlNode _winnersTicketType;
        /// <summary>
        /// A collection rather than one node, because every node with the id TicketNumber under
        /// BigTicketType is gathered.
        /// </summary>
        public IReadOnlyCollection<BitmapTextNode> _bigTicketTypeTicketNumber;
        public ButtonNode _btnCollectBtnSeeFullResult;
        public ButtonNode _btnFeelingLuckyBtnSeeFullResult;
        public ButtonNode _btnCollectBtnCollect;
        public ButtonNode _btnFeelingLuckyBtnCollect;
        public ButtonNode _btnCollectBtnOk;
        public ButtonNode _btnFeelingLuckyBtnOk;
        public ButtonNode _btnCollectBtnFeelingLuck;
        public ButtonNode _btnFeelingLuckyBtnFeelingLuck;
        /// <summary>
        /// Container nodes that form bone hierarchies under each figure's root. Each one is found
        /// from its direct parent field, as InitializeComponents shows.
        /// </summary>
        public ContainerNode _lucy_0rootlusy_bone_rot;
        public ContainerNode _lucy_1rootlusy_bone_rot;
        public ContainerNode _lucy_2rootlusy_bone_rot;
        public ContainerNode _lusy_1_anim;
        public ContainerNode _lusy_foot_1_l;
        public ContainerNode _lusy_foot_1_r;
        public ContainerNode _lusy_2;
        public ContainerNode _foot_2_r;
        public ContainerNode _foot_2_l;
        public ContainerNode _lusy_3_all;
        public ContainerNode _lusy_bone_rot9;
        public ContainerNode _lusy_bone_rot3;
        public ContainerNode _lusy_bone_rot6;
        public ContainerNode _bone2;
        public ContainerNode _bone48;
        public ContainerNode _bone51;
        public ContainerNode _lusy_3_foot_r;
        public ContainerNode _lusy_3_foot_l;
        public ContainerNode _lusy_3_all9;
        public ContainerNode _lusy_bone_rot10;
        public ContainerNode _lusy_bone_rot4;
        public ContainerNode _lusy_bone_rot7;
        public ContainerNode _bone3;
        public ContainerNode _bone49;
        public ContainerNode _bone52;
        public ContainerNode _lusy_3_all3;
        public ContainerNode _lusy_3_all6;
        public ContainerNode _lusy_3_all10;
        public ContainerNode _lusy_bone_rot11;
        public ContainerNode _bone4;
        public ContainerNode _lusy_3_all4;
        public ContainerNode _lusy_3_all7;
        public ContainerNode _lusy_3_all11;
        public ContainerNode _lusy_bone_rot12;
        public ContainerNode _lusy_bone_rot14;
        public ContainerNode _lusy_bone_rot20;
        public ContainerNode _bone5;
        public ContainerNode _bone37;
        public ContainerNode _bone42;
        public ContainerNode _lusy_3_all8;
        public ContainerNode _lusy_3_all12;
        public ContainerNode _lusy_bone_rot13;
        public ContainerNode _lusy_bone_rot15;
        public ContainerNode _lusy_bone_rot21;
        public ContainerNode _lusy_bone_rot23;
        public ContainerNode _bone6;
        public ContainerNode _bone69;
        public ContainerNode _bone67;
        public ContainerNode _lusy_3_all13;
        public ContainerNode _lusy_3_all14;
        public ContainerNode _lusy_3_all23;
        public ContainerNode _lusy_bone_rot26;
        public ContainerNode _lusy_bone_rot35;
        public ContainerNode _lusy_bone_rot68;
        public ContainerNode _lusy_bone_rot16;
        public ContainerNode _lusy_bone_rot17;
        public ContainerNode _lusy_bone_rot22;
        public ContainerNode _lusy_bone_rot24;
        public ContainerNode _bone7;
        public ContainerNode _bone61;
        public ContainerNode _bone38;
        public ContainerNode _bone70;
        public ContainerNode _bone43;
        public ContainerNode _bone68;
        public ContainerNode _lusy_3_all30;
        public ContainerNode _lusy_3_all15;
        public ContainerNode _lusy_3_all24;
        public ContainerNode _lusy_bone_rot27;
        public ContainerNode _lusy_bone_rot36;
        public ContainerNode _lusy_bone_rot42;
        public ContainerNode _lusy_bone_rot48;
        public ContainerNode _lusy_bone_rot63;
        public ContainerNode _lusy_bone_rot69;
        public ContainerNode _lusy_bone_rot72;
        public ContainerNode _lusy_bone_rot74;
        public ContainerNode _lusy_bone_rot18;
        public ContainerNode _lusy_bone_rot25;
        public ContainerNode _bone8;
        public ContainerNode _bone13;
        public ContainerNode _bone18;
        public ContainerNode _bone22;
        public ContainerNode _bone27;
        public ContainerNode _bone55;
        public ContainerNode _bone59;
        public ContainerNode _bone62;
        public ContainerNode _bone64;
        public ContainerNode _bone66;
        public ContainerNode _bone71;
        public ContainerNode _bone39;
        public ContainerNode _bone44;
        public ContainerNode _lusy_3_all31;
        public ContainerNode _lusy_3_all16;
        public ContainerNode _lusy_3_all18;
        public ContainerNode _lusy_3_all25;
        public ContainerNode _lusy_3_all27;
        public ContainerNode _lusy_bone_rot28;
        public ContainerNode _lusy_bone_rot37;
        public ContainerNode _lusy_bone_rot43;
        public ContainerNode _lusy_bone_rot49;
        public ContainerNode _lusy_bone_rot54;
        public ContainerNode _lusy_bone_rot64;
        public ContainerNode _lusy_bone_rot70;
        public ContainerNode _lusy_bone_rot73;
        public ContainerNode _lusy_bone_rot75;
        public ContainerNode _lusy_bone_rot76;
        public ContainerNode _lusy_bone_rot19;
        public ContainerNode _bone9;
        public ContainerNode _bone14;
        public ContainerNode _bone19;
        public ContainerNode _bone23;
        public ContainerNode _bone28;
        public ContainerNode _bone56;
        public ContainerNode _bone60;
        public ContainerNode _bone63;
        public ContainerNode _bone40;
        public ContainerNode _bone45;
        public ContainerNode _lusy_3_all32;
        public ContainerNode _lusy_3_all41;
        public ContainerNode _lusy_3_all55;
        public ContainerNode _lusy_3_all17;
        public ContainerNode _lusy_3_all19;
        public ContainerNode _lusy_3_all26;
        public ContainerNode _lusy_3_all28;
        public ContainerNode _lusy_bone_rot29;
        public ContainerNode _lusy_bone_rot38;
        public ContainerNode _lusy_bone_rot44;
        public ContainerNode _lusy_bone_rot50;
        public ContainerNode _lusy_bone_rot55;
        public ContainerNode _lusy_bone_rot65;
        public ContainerNode _lusy_bone_rot71;
        public ContainerNode _bone10;
        public ContainerNode _bone15;
        public ContainerNode _bone20;
        public ContainerNode _bone24;
        public ContainerNode _bone29;
        public ContainerNode _bone57;
        public ContainerNode _bone41;
        public ContainerNode _bone46;
        public ContainerNode _lusy_3_all33;
        public ContainerNode _lusy_3_all42;
        public ContainerNode _lusy_3_all47;
        public ContainerNode _lusy_3_all56;
        public ContainerNode _lusy_3_all63;
        public ContainerNode _lusy_3_all20;
        public ContainerNode _lusy_3_all29;
        public ContainerNode _lusy_bone_rot30;
        public ContainerNode _lusy_bone_rot39;
        public ContainerNode _lusy_bone_rot45;
        public ContainerNode _lusy_bone_rot51;
        public ContainerNode _lusy_bone_rot56;
        public ContainerNode _lusy_bone_rot66;
        public ContainerNode _bone11;
        public ContainerNode _bone16;
        public ContainerNode _bone21;
        public ContainerNode _bone25;
        public ContainerNode _bone30;
        public ContainerNode _bone58;
        public ContainerNode _lusy_3_all34;
        public ContainerNode _lusy_3_all43;
        public ContainerNode _lusy_3_all48;
        public ContainerNode _lusy_3_all57;
        public ContainerNode _lusy_3_all64;
        public ContainerNode _lusy_3_all21;
        public ContainerNode _lusy_bone_rot31;
        public ContainerNode _lusy_bone_rot40;
        public ContainerNode _lusy_bone_rot46;
        public ContainerNode _lusy_bone_rot52;
        public ContainerNode _lusy_bone_rot57;
        public ContainerNode _lusy_bone_rot67;
        public ContainerNode _bone12;
        public ContainerNode _bone17;
        public ContainerNode _bone26;
        public ContainerNode _bone31;
        public ContainerNode _lusy_3_all35;
        public ContainerNode _lusy_3_all44;
        public ContainerNode _lusy_3_all49;
        public ContainerNode _lusy_3_all58;
        public ContainerNode _lusy_3_all65;
        public ContainerNode _lusy_3_all22;
        public ContainerNode _lusy_bone_rot32;
        public ContainerNode _lusy_bone_rot41;
        public ContainerNode _lusy_bone_rot47;
        public ContainerNode _lusy_bone_rot53;
        public ContainerNode _lusy_bone_rot58;
        public ContainerNode _bone32;
        public ContainerNode _lusy_3_all36;
        public ContainerNode _lusy_3_all45;
        public ContainerNode _lusy_3_all50;
        public ContainerNode _lusy_3_all59;
        public ContainerNode _lusy_3_all66;
        public ContainerNode _lusy_bone_rot33;
        public ContainerNode _lusy_bone_rot59;
        public ContainerNode _bone33;
        public ContainerNode _lusy_3_all37;
        public ContainerNode _lusy_3_all46;
        public ContainerNode _lusy_3_all51;
        public ContainerNode _lusy_3_all60;
        public ContainerNode _lusy_3_all67;
        public ContainerNode _lusy_bone_rot34;
        public ContainerNode _lusy_bone_rot60;
        public ContainerNode _bone34;
        public ContainerNode _lusy_3_all38;
        public ContainerNode _lusy_3_all52;
        public ContainerNode _lusy_3_all61;
        public ContainerNode _lusy_3_all68;
        public ContainerNode _lusy_bone_rot61;
        public ContainerNode _bone35;
        public ContainerNode _lusy_3_all39;
        public ContainerNode _lusy_3_all53;
        public ContainerNode _lusy_3_all62;
        public ContainerNode _lusy_3_all69;
        public ContainerNode _lusy_bone_rot62;
        public ContainerNode _bone36;
        public ContainerNode _lusy_3_all40;
        public ContainerNode _lusy_3_all54;
        public ContainerNode _lusy_3_all70;
        public ContainerNode _lusy_3_all71;
        public ContainerNode _lusy_3_all72;
        public ContainerNode _lusy_3_all73;
        public ContainerNode _lusy_3_all74;
        public ContainerNode _lusy_3_all75;

        /// <summary>
        /// Binds every field by walking the scene tree from the top down. The top-level nodes come
        /// from _sceneObject, and every other node is searched inside a parent field found earlier,
        /// so a parent's line must stay above its children's lines. Scoping each search to a parent
        /// is what separates repeated ids such as btnBack, root, lusy_bone_rot and the four child
        /// buttons shared by btnCollect and btnFeelingLucky.
        /// </summary>
        protected override void InitializeComponents()
        {
            // These ten nodes are searched in the whole scene object; everything after them is
            // searched within one of them or their descendants.
            this._bg = this._sceneObject.FindById<ControlNode>("bg");
            this._mainScene = this._sceneObject.FindById<ControlNode>("MainScene");
            this._transitionAnim = this._sceneObject.FindById<ControlNode>("TransitionAnim");
            this._buttonsCount = this._sceneObject.FindById<ControlNode>("ButtonsCount");
            this._closeBtn = this._sceneObject.FindById<ButtonNode>("CloseBtn");
            this._lucySpine = this._sceneObject.FindById<ControlNode>("LucySpine");
            this._infoBtnStates = this._sceneObject.FindById<ControlNode>("InfoBtnStates");
            this._lastDrawButton = this._sceneObject.FindById<ControlNode>("LastDrawButton");
            this._sounds = this._sceneObject.FindById<ControlNode>("sounds");
            this._bgSound = this._sceneObject.FindById<ControlNode>("bgSound");
            // From here the lookups are scoped: MainText and the ticket, draw and result nodes are
            // searched within MainScene.
            this._mainText = this._mainScene.FindById<ControlNode>("MainText");
            this._btnBack = this._mainScene.FindById<ButtonNode>("btnBack");
            this._drawSecondTicket = this._mainScene.FindById<ControlNode>("DrawSecondTicket");
            this._goldenType = this._mainScene.FindById<ButtonNode>("GoldenType");
            this._silverType = this._mainScene.FindById<ButtonNode>("SilverType");
            this._drawGoldenType = this._mainScene.FindById<ButtonNode>("DrawGoldenType");
            this._drawSilverType = this._mainScene.FindById<ButtonNode>("DrawSilverType");
            this._ticketOpen = this._mainScene.FindById<WidgetNode>("TicketOpen");
            this._btnPreviousTicket = this._mainScene.FindById<ButtonNode>("BtnPreviousTicket");
            this._btnNextTicket = this._mainScene.FindById<ButtonNode>("BtnNextTicket");
            this._drawWinningTicket = this._mainScene.FindById<ControlNode>("DrawWinningTicket");
            this._additionalWin = this._mainScene.FindById<MultilineBitmapTextNode>("AdditionalWin");
            this._additionalWinners = this._mainScene.FindById<MultilineBitmapTextNode>("AdditionalWinners");
            this._drawThirdPrize = this._mainScene.FindById<BitmapTextNode>("DrawThirdPrize");
            this._drawSecondPrize = this._mainScene.FindById<BitmapTextNode>("DrawSecondPrize");
            this._drawMainPrize = this._mainScene.FindById<BitmapTextNode>("DrawMainPrize");
            this._drawThirdTicket = this._mainScene.FindById<ControlNode>("DrawThirdTicket");
            this._result = this._mainScene.FindById<ControlNode>("Result");
            // The my-tickets and get-more buttons are found inside ButtonsCount, so that node must
            // be assigned before these lines.
            this._btnMyTicket = this._buttonsCount.FindById<ButtonNode>("btnMyTicket");
            this._getMoreBtn = this._buttonsCount.FindById<ButtonNode>("GetMoreBtn");
            this._lucy_0 = this._lucySpine.FindById<ControlNode>("Lucy_0");
            this._lucy_1 = this._lucySpine.FindById<ControlNode>("Lucy_1");
            this._lucy_2 = this._lucySpine.FindById<ControlNode>("Lucy_2");
            // The four info buttons are searched inside the info panel node, so the panel must
            // already be assigned.
            this._infoBtn = this._infoBtnStates.FindById<ButtonNode>("InfoBtn");
            this._closeInfoBtn = this._infoBtnStates.FindById<ButtonNode>("CloseInfoBtn");
            this._infoLearnMoreBtn = this._infoBtnStates.FindById<ButtonNode>("InfoLearnMoreBtn");
            this._infoDrawResultsBtn = this._infoBtnStates.FindById<ButtonNode>("InfoDrawResultsBtn");
            this._btnSeeLastDraw = this._lastDrawButton.FindById<ButtonNode>("BtnSeeLastDraw");
            // The timer, date and prize texts all live under MainText, which was found under
            // MainScene.
            this._timerTxt = this._mainText.FindById<BitmapTextNode>("TimerTxt");
            this._goldenDrawDate = this._mainText.FindById<BitmapTextNode>("GoldenDrawDate");
            this._dailyAdditionalSilverWinners = this._mainText.FindById<MultilineBitmapTextNode>("DailyAdditionalSilverWinners");
            this._mainSceneSecondPrize = this._mainText.FindById<BitmapTextNode>("MainSceneSecondPrize");
            this._dailySilverWin_1 = this._mainText.FindById<BitmapTextNode>("DailySilverWin_1");
            this._splusGAdditionalSilverWinners = this._mainText.FindById<MultilineBitmapTextNode>("SplusGAdditionalSilverWinners");
            this._splusGSecondPrize = this._mainText.FindById<BitmapTextNode>("SplusGSecondPrize");
            this._splusGGoldenPrize = this._mainText.FindById<BitmapTextNode>("SplusGGoldenPrize");
            this._doubleAdditionalWinners = this._mainText.FindById<MultilineBitmapTextNode>("DoubleAdditionalWinners");
            this._doubleSceneSecondPrize = this._mainText.FindById<BitmapTextNode>("DoubleSceneSecondPrize");
            this._splusGSilverWin = this._mainText.FindById<BitmapTextNode>("SplusGSilverWin");
            this._doubleGoldenWin = this._mainText.FindById<BitmapTextNode>("DoubleGoldenWin");
            this._doubleSilverWin = this._mainText.FindById<BitmapTextNode>("DoubleSilverWin");
            // Each ticket-type button contains its own count text and ending node, searched inside
            // that button.
            this._goldenTicketsType = this._goldenType.FindById<MultilineBitmapTextNode>("GoldenTicketsType");
            this._ticketTypeGoldenEnding = this._goldenType.FindById<ControlNode>("TicketTypeGoldenEnding");
            this._silverTicketsType = this._silverType.FindById<MultilineBitmapTextNode>("SilverTicketsType");
            this._ticketTypeSilverEnding = this._silverType.FindById<ControlNode>("TicketTypeSilverEnding");
            this._goldenRaffleDate = this._drawGoldenType.FindById<MultilineBitmapTextNode>("GoldenRaffleDate");
            this._silverRaffleDate = this._drawSilverType.FindById<MultilineBitmapTextNode>("SilverRaffleDate");
            // The small and big ticket nodes and the position text are found inside the TicketOpen
            // widget.
            this._smallTicketType_13 = this._ticketOpen.FindById<ControlNode>("smallTicketType_13");
            this._smallTicketType_12 = this._ticketOpen.FindById<ControlNode>("smallTicketType_12");
            this._smallTicketType_11 = this._ticketOpen.FindById<ControlNode>("smallTicketType_11");
            this._smallTicketType_10 = this._ticketOpen.FindById<ControlNode>("smallTicketType_10");
            this._smallTicketType_9 = this._ticketOpen.FindById<ControlNode>("smallTicketType_9");
            this._smallTicketType_8 = this._ticketOpen.FindById<ControlNode>("smallTicketType_8");
            this._smallTicketType_7 = this._ticketOpen.FindById<ControlNode>("smallTicketType_7");
            this._smallTicketType_6 = this._ticketOpen.FindById<ControlNode>("smallTicketType_6");
            this._smallTicketType_5 = this._ticketOpen.FindById<ControlNode>("smallTicketType_5");
            this._smallTicketType_4 = this._ticketOpen.FindById<ControlNode>("smallTicketType_4");
            this._smallTicketType_3 = this._ticketOpen.FindById<ControlNode>("smallTicketType_3");
            this._smallTicketType_2 = this._ticketOpen.FindById<ControlNode>("smallTicketType_2");
            this._smallTicketType_1 = this._ticketOpen.FindById<ControlNode>("smallTicketType_1");
            this._smallTicketType_0 = this._ticketOpen.FindById<ControlNode>("smallTicketType_0");
            this._smallTicketType_14 = this._ticketOpen.FindById<ControlNode>("smallTicketType_14");
            this._bigTicketType = this._ticketOpen.FindById<ControlNode>("BigTicketType");
            this._ticketNumberQuantity = this._ticketOpen.FindById<BitmapTextNode>("TicketNumberQuantity");
            this._drawGoldenWinningTicketNumber = this._drawWinningTicket.FindById<BitmapTextNode>("DrawGoldenWinningTicketNumber");
            this._drawSilverWinningTicketNumber = this._drawWinningTicket.FindById<BitmapTextNode>("DrawSilverWinningTicketNumber");
            // Result screen texts, the layout group for ticket views and the two button groups are
            // all searched within the Result node.
            this._raffleNumber = this._result.FindById<MultilineBitmapTextNode>("RaffleNumber");
            this._totalWin = this._result.FindById<BitmapTextNode>("TotalWin");
            this._coins = this._result.FindById<BitmapTextNode>("Coins");
            this._titleWinResult = this._result.FindById<ControlNode>("TitleWinResult");
            this._theWinner = this._result.FindById<TtfTextNode>("TheWinner");
            this._bonusesContainer = this._result.FindById<LayoutGroupNode>("BonusesContainer");
            this._more3WinningTickets = this._result.FindById<ControlNode>("More3WinningTickets");
            this._btnCollect = this._result.FindById<ControlNode>("btnCollect");
            this._btnFeelingLucky = this._result.FindById<ControlNode>("btnFeelingLucky");
            // Same id as the MainScene back button; searching within _result selects the one on
            // the result screen.
            this._resultbtnBack = this._result.FindById<ButtonNode>("btnBack");
            // The total-ticket text is found inside the my-tickets button, two levels below
            // ButtonsCount.
            this._btnTicketsValue = this._btnMyTicket.FindById<MultilineBitmapTextNode>("btnTicketsValue");
            // Figure parts are searched in the Lucy node that contains them: Lucy_0 here, Lucy_1
            // and Lucy_2 further down.
            this._hairback_1 = this._lucy_0.FindById<TexturedSkinnerNode>("hairback_1");
            this._foot_1_l = this._lucy_0.FindById<TexturedSkinnerNode>("foot_1_l");
            this._foot_1_r = this._lucy_0.FindById<TexturedSkinnerNode>("foot_1_r");
            this._skirt_1 = this._lucy_0.FindById<TexturedSkinnerNode>("skirt_1");
            this._shoulder_1_r = this._lucy_0.FindById<TexturedSkinnerNode>("shoulder_1_r");
            this._shoulder_1_l = this._lucy_0.FindById<TexturedSkinnerNode>("shoulder_1_l");
            this._body2_1 = this._lucy_0.FindById<TexturedSkinnerNode>("body2_1");
            this._face_1 = this._lucy_0.FindById<TexturedMeshNode>("face_1");
            this._arm_1_r = this._lucy_0.FindById<TexturedSkinnerNode>("arm_1_r");
            this._arm_1_l = this._lucy_0.FindById<TexturedSkinnerNode>("arm_1_l");
            this._arm_12_l = this._lucy_0.FindById<TexturedSkinnerNode>("arm_12_l");
            this._arm_13_l = this._lucy_0.FindById<TexturedMeshNode>("arm_13_l");
            this._arm_14_l = this._lucy_0.FindById<TexturedMeshNode>("arm_14_l");
            this._arm_15_l = this._lucy_0.FindById<TexturedMeshNode>("arm_15_l");
            this._arm_16_l = this._lucy_0.FindById<TexturedMeshNode>("arm_16_l");
            this._arm_17_l = this._lucy_0.FindById<TexturedMeshNode>("arm_17_l");
            this._hair_1_2 = this._lucy_0.FindById<TexturedSkinnerNode>("hair_1_2");
            this._hair_1 = this._lucy_0.FindById<TexturedSkinnerNode>("hair_1");
            this._arm_12_r = this._lucy_0.FindById<TexturedSkinnerNode>("arm_12_r");
            this._curl_1 = this._lucy_0.FindById<TexturedSkinnerNode>("curl_1");
            this._hair_back2 = this._lucy_1.FindById<TexturedSkinnerNode>("hair_back2");
            this._footr2 = this._lucy_1.FindById<TexturedSkinnerNode>("footr2");
            this._footl = this._lucy_1.FindById<TexturedSkinnerNode>("footl");
            this._skirt = this._lucy_1.FindById<TexturedSkinnerNode>("skirt");
            this._armL = this._lucy_1.FindById<TexturedSkinnerNode>("armL");
            this._armr = this._lucy_1.FindById<TexturedSkinnerNode>("armr");
            this._body = this._lucy_1.FindById<TexturedSkinnerNode>("body");
            this._head = this._lucy_1.FindById<TexturedMeshNode>("head");
            this._brushR = this._lucy_1.FindById<TexturedSkinnerNode>("brushR");
            this._brushL = this._lucy_1.FindById<TexturedSkinnerNode>("brushL");
            this._l_b_00000 = this._lucy_1.FindById<TexturedMeshNode>("l_b_00000");
            this._l_b_00001 = this._lucy_1.FindById<TexturedMeshNode>("l_b_00001");
            this._l_b_00002 = this._lucy_1.FindById<TexturedMeshNode>("l_b_00002");
            this._l_b_00003 = this._lucy_1.FindById<TexturedMeshNode>("l_b_00003");
            this._blink_r_00000 = this._lucy_1.FindById<TexturedMeshNode>("blink_r_00000");
            this._blink_r_00001 = this._lucy_1.FindById<TexturedMeshNode>("blink_r_00001");
            this._blink_r_00002 = this._lucy_1.FindById<TexturedMeshNode>("blink_r_00002");
            this._blink_r_00003 = this._lucy_1.FindById<TexturedMeshNode>("blink_r_00003");
            this._eyeL = this._lucy_1.FindById<TexturedMeshNode>("eyeL");
            this._eyer = this._lucy_1.FindById<TexturedMeshNode>("eyer");
            this._hairL = this._lucy_1.FindById<TexturedSkinnerNode>("hairL");
            this._hairR = this._lucy_1.FindById<TexturedSkinnerNode>("hairR");
            this._locon = this._lucy_1.FindById<TexturedSkinnerNode>("locon");
            this._hairback_3 = this._lucy_2.FindById<TexturedSkinnerNode>("hairback_3");
            this._footr_3 = this._lucy_2.FindById<TexturedSkinnerNode>("footr_3");
            this._footl_3 = this._lucy_2.FindById<TexturedSkinnerNode>("footl_3");
            this._skirt_3 = this._lucy_2.FindById<TexturedSkinnerNode>("skirt_3");
            this._shoulderl_3 = this._lucy_2.FindById<TexturedSkinnerNode>("shoulderl_3");
            this._shoulderr_3 = this._lucy_2.FindById<TexturedSkinnerNode>("shoulderr_3");
            this._armr_3 = this._lucy_2.FindById<TexturedSkinnerNode>("armr_3");
            this._body_3 = this._lucy_2.FindById<TexturedSkinnerNode>("body_3");
            this._fase_3 = this._lucy_2.FindById<TexturedMeshNode>("fase_3");
            this._hairr_3 = this._lucy_2.FindById<TexturedSkinnerNode>("hairr_3");
            this._hairl_3 = this._lucy_2.FindById<TexturedSkinnerNode>("hairl_3");
            this._arml_3 = this._lucy_2.FindById<TexturedSkinnerNode>("arml_3");
            this._curl_3 = this._lucy_2.FindById<TexturedSkinnerNode>("curl_3");
            // All three figures contain a node with the id root, so each root is searched in its
            // own Lucy node.
            this._lucy_0root = this._lucy_0.FindById<ContainerNode>("root");
            this._lucy_1root = this._lucy_1.FindById<ContainerNode>("root");
            this._lucy_2root = this._lucy_2.FindById<ContainerNode>("root");
            // The summary count text and ticket type node live inside More3WinningTickets, which
            // SetWinningTickets switches on and off.
            this._amountWinningTickets = this._more3WinningTickets.FindById<MultilineBitmapTextNode>("AmountWinningTickets");
            this._winnersTicketType = this._more3WinningTickets.FindById<ControlNode>("WinnersTicketType");
            // FindAllById gathers every TicketNumber node under BigTicketType, and
            // SetCurrentTicketInfo later updates all of them together.
            this._bigTicketTypeTicketNumber = this._bigTicketType.FindAllById<BitmapTextNode>("TicketNumber");
            // Each of the four child ids exists in both button groups; every pair of lines
            // searches the same id first in _btnCollect, then in _btnFeelingLucky.
            this._btnCollectBtnSeeFullResult = this._btnCollect.FindById<ButtonNode>("BtnSeeFullResult");
            this._btnFeelingLuckyBtnSeeFullResult = this._btnFeelingLucky.FindById<ButtonNode>("BtnSeeFullResult");
            this._btnCollectBtnCollect = this._btnCollect.FindById<ButtonNode>("BtnCollect");
            this._btnFeelingLuckyBtnCollect = this._btnFeelingLucky.FindById<ButtonNode>("BtnCollect");
            this._btnCollectBtnOk = this._btnCollect.FindById<ButtonNode>("BtnOk");
            this._btnFeelingLuckyBtnOk = this._btnFeelingLucky.FindById<ButtonNode>("BtnOk");
            this._btnCollectBtnFeelingLuck = this._btnCollect.FindById<ButtonNode>("BtnFeelingLuck");
            this._btnFeelingLuckyBtnFeelingLuck = this._btnFeelingLucky.FindById<ButtonNode>("BtnFeelingLuck");
            // lusy_bone_rot also repeats under each root, so each is searched in the root found
            // for its figure.
            this._lucy_0rootlusy_bone_rot = this._lucy_0root.FindById<ContainerNode>("lusy_bone_rot");
            this._lucy_1rootlusy_bone_rot = this._lucy_1root.FindById<ContainerNode>("lusy_bone_rot");
            this._lucy_2rootlusy_bone_rot = this._lucy_2root.FindById<ContainerNode>("lusy_bone_rot");
            this._lusy_1_anim = this._lucy_0rootlusy_bone_rot.FindById<ContainerNode>("lusy_1_anim");
            this._lusy_foot_1_l = this._lucy_0rootlusy_bone_rot.FindById<ContainerNode>("lusy_foot_1_l");
            this._lusy_foot_1_r = this._lucy_0rootlusy_bone_rot.FindById<ContainerNode>("lusy_foot_1_r");
            this._lusy_2 = this._lucy_1rootlusy_bone_rot.FindById<ContainerNode>("lusy_2");
            this._foot_2_r = this._lucy_1rootlusy_bone_rot.FindById<ContainerNode>("foot_2_r");
            this._foot_2_l = this._lucy_1rootlusy_bone_rot.FindById<ContainerNode>("foot_2_l");
            this._lusy_3_all = this._lucy_2rootlusy_bone_rot.FindById<ContainerNode>("lusy_3_all");
            // The rest of the method descends the bone trees one level at a time, each line
            // reading a parent assigned on an earlier line. Moving a child's line above its
            // parent's would run the lookup while the parent field is still null.
            this._lusy_bone_rot9 = this._lusy_1_anim.FindById<ContainerNode>("lusy_bone_rot9");
            this._lusy_bone_rot3 = this._lusy_foot_1_l.FindById<ContainerNode>("lusy_bone_rot3");
            this._lusy_bone_rot6 = this._lusy_foot_1_r.FindById<ContainerNode>("lusy_bone_rot6");
            this._bone2 = this._lusy_2.FindById<ContainerNode>("bone2");
            this._bone48 = this._foot_2_r.FindById<ContainerNode>("bone48");
            this._bone51 = this._foot_2_l.FindById<ContainerNode>("bone51");
            this._lusy_3_foot_r = this._lusy_3_all.FindById<ContainerNode>("lusy_3_foot_r");
            this._lusy_3_foot_l = this._lusy_3_all.FindById<ContainerNode>("lusy_3_foot_l");
            this._lusy_3_all9 = this._lusy_3_all.FindById<ContainerNode>("lusy_3_all9");
            this._lusy_bone_rot10 = this._lusy_bone_rot9.FindById<ContainerNode>("lusy_bone_rot10");
            this._lusy_bone_rot4 = this._lusy_bone_rot3.FindById<ContainerNode>("lusy_bone_rot4");
            this._lusy_bone_rot7 = this._lusy_bone_rot6.FindById<ContainerNode>("lusy_bone_rot7");
            this._bone3 = this._bone2.FindById<ContainerNode>("bone3");
            this._bone49 = this._bone48.FindById<ContainerNode>("bone49");
            this._bone52 = this._bone51.FindById<ContainerNode>("bone52");
            this._lusy_3_all3 = this._lusy_3_foot_r.FindById<ContainerNode>("lusy_3_all3");
            this._lusy_3_all6 = this._lusy_3_foot_l.FindById<ContainerNode>("lusy_3_all6");
            this._lusy_3_all10 = this._lusy_3_all9.FindById<ContainerNode>("lusy_3_all10");
            this._lusy_bone_rot11 = this._lusy_bone_rot10.FindById<ContainerNode>("lusy_bone_rot11");
            this._bone4 = this._bone3.FindById<ContainerNode>("bone4");
            this._lusy_3_all4 = this._lusy_3_all3.FindById<ContainerNode>("lusy_3_all4");
            this._lusy_3_all7 = this._lusy_3_all6.FindById<ContainerNode>("lusy_3_all7");
            this._lusy_3_all11 = this._lusy_3_all10.FindById<ContainerNode>("lusy_3_all11");
            this._lusy_bone_rot12 = this._lusy_bone_rot11.FindById<ContainerNode>("lusy_bone_rot12");
            this._lusy_bone_rot14 = this._lusy_bone_rot11.FindById<ContainerNode>("lusy_bone_rot14");
            this._lusy_bone_rot20 = this._lusy_bone_rot11.FindById<ContainerNode>("lusy_bone_rot20");
            this._bone5 = this._bone4.FindById<ContainerNode>("bone5");
            this._bone37 = this._bone4.FindById<ContainerNode>("bone37");
            this._bone42 = this._bone4.FindById<ContainerNode>("bone42");
            this._lusy_3_all8 = this._lusy_3_all7.FindById<ContainerNode>("lusy_3_all8");
            this._lusy_3_all12 = this._lusy_3_all11.FindById<ContainerNode>("lusy_3_all12");
            this._lusy_bone_rot13 = this._lusy_bone_rot12.FindById<ContainerNode>("lusy_bone_rot13");
            this._lusy_bone_rot15 = this._lusy_bone_rot14.FindById<ContainerNode>("lusy_bone_rot15");
            this._lusy_bone_rot21 = this._lusy_bone_rot20.FindById<ContainerNode>("lusy_bone_rot21");
            this._lusy_bone_rot23 = this._lusy_bone_rot20.FindById<ContainerNode>("lusy_bone_rot23");
            this._bone6 = this._bone5.FindById<ContainerNode>("bone6");
            this._bone69 = this._bone37.FindById<ContainerNode>("bone69");
            this._bone67 = this._bone42.FindById<ContainerNode>("bone67");
            this._lusy_3_all13 = this._lusy_3_all12.FindById<ContainerNode>("lusy_3_all13");
            this._lusy_3_all14 = this._lusy_3_all12.FindById<ContainerNode>("lusy_3_all14");
            this._lusy_3_all23 = this._lusy_3_all12.FindById<ContainerNode>("lusy_3_all23");
            this._lusy_bone_rot26 = this._lusy_bone_rot13.FindById<ContainerNode>("lusy_bone_rot26");
            this._lusy_bone_rot35 = this._lusy_bone_rot13.FindById<ContainerNode>("lusy_bone_rot35");
            this._lusy_bone_rot68 = this._lusy_bone_rot13.FindById<ContainerNode>("lusy_bone_rot68");
            this._lusy_bone_rot16 = this._lusy_bone_rot15.FindById<ContainerNode>("lusy_bone_rot16");
            this._lusy_bone_rot17 = this._lusy_bone_rot15.FindById<ContainerNode>("lusy_bone_rot17");
            this._lusy_bone_rot22 = this._lusy_bone_rot21.FindById<ContainerNode>("lusy_bone_rot22");
            this._lusy_bone_rot24 = this._lusy_bone_rot23.FindById<ContainerNode>("lusy_bone_rot24");
            this._bone7 = this._bone6.FindById<ContainerNode>("bone7");
            this._bone61 = this._bone6.FindById<ContainerNode>("bone61");
            this._bone38 = this._bone69.FindById<ContainerNode>("bone38");
            this._bone70 = this._bone69.FindById<ContainerNode>("bone70");
            this._bone43 = this._bone67.FindById<ContainerNode>("bone43");
            this._bone68 = this._bone67.FindById<ContainerNode>("bone68");
            this._lusy_3_all30 = this._lusy_3_all13.FindById<ContainerNode>("lusy_3_all30");
            this._lusy_3_all15 = this._lusy_3_all14.FindById<ContainerNode>("lusy_3_all15");
            this._lusy_3_all24 = this._lusy_3_all23.FindById<ContainerNode>("lusy_3_all24");
            this._lusy_bone_rot27 = this._lusy_bone_rot26.FindById<ContainerNode>("lusy_bone_rot27");
            this._lusy_bone_rot36 = this._lusy_bone_rot35.FindById<ContainerNode>("lusy_bone_rot36");
            this._lusy_bone_rot42 = this._lusy_bone_rot35.FindById<ContainerNode>("lusy_bone_rot42");
            this._lusy_bone_rot48 = this._lusy_bone_rot35.FindById<ContainerNode>("lusy_bone_rot48");
            this._lusy_bone_rot63 = this._lusy_bone_rot35.FindById<ContainerNode>("lusy_bone_rot63");
            this._lusy_bone_rot69 = this._lusy_bone_rot68.FindById<ContainerNode>("lusy_bone_rot69");
            this._lusy_bone_rot72 = this._lusy_bone_rot68.FindById<ContainerNode>("lusy_bone_rot72");
            this._lusy_bone_rot74 = this._lusy_bone_rot68.FindById<ContainerNode>("lusy_bone_rot74");
            this._lusy_bone_rot18 = this._lusy_bone_rot17.FindById<ContainerNode>("lusy_bone_rot18");
            this._lusy_bone_rot25 = this._lusy_bone_rot24.FindById<ContainerNode>("lusy_bone_rot25");
            this._bone8 = this._bone7.FindById<ContainerNode>("bone8");
            this._bone13 = this._bone7.FindById<ContainerNode>("bone13");
            this._bone18 = this._bone7.FindById<ContainerNode>("bone18");
            this._bone22 = this._bone7.FindById<ContainerNode>("bone22");
            this._bone27 = this._bone7.FindById<ContainerNode>("bone27");
            this._bone55 = this._bone7.FindById<ContainerNode>("bone55");
            this._bone59 = this._bone7.FindById<ContainerNode>("bone59");
            this._bone62 = this._bone61.FindById<ContainerNode>("bone62");
            this._bone64 = this._bone61.FindById<ContainerNode>("bone64");
            this._bone66 = this._bone61.FindById<ContainerNode>("bone66");
            this._bone71 = this._bone61.FindById<ContainerNode>("bone71");
            this._bone39 = this._bone38.FindById<ContainerNode>("bone39");
            this._bone44 = this._bone43.FindById<ContainerNode>("bone44");
            this._lusy_3_all31 = this._lusy_3_all30.FindById<ContainerNode>("lusy_3_all31");
            this._lusy_3_all16 = this._lusy_3_all15.FindById<ContainerNode>("lusy_3_all16");
            this._lusy_3_all18 = this._lusy_3_all15.FindById<ContainerNode>("lusy_3_all18");
            this._lusy_3_all25 = this._lusy_3_all24.FindById<ContainerNode>("lusy_3_all25");
            this._lusy_3_all27 = this._lusy_3_all24.FindById<ContainerNode>("lusy_3_all27");
            this._lusy_bone_rot28 = this._lusy_bone_rot27.FindById<ContainerNode>("lusy_bone_rot28");
            this._lusy_bone_rot37 = this._lusy_bone_rot36.FindById<ContainerNode>("lusy_bone_rot37");
            this._lusy_bone_rot43 = this._lusy_bone_rot42.FindById<ContainerNode>("lusy_bone_rot43");
            this._lusy_bone_rot49 = this._lusy_bone_rot48.FindById<ContainerNode>("lusy_bone_rot49");
            this._lusy_bone_rot54 = this._lusy_bone_rot48.FindById<ContainerNode>("lusy_bone_rot54");
            this._lusy_bone_rot64 = this._lusy_bone_rot63.FindById<ContainerNode>("lusy_bone_rot64");
            this._lusy_bone_rot70 = this._lusy_bone_rot69.FindById<ContainerNode>("lusy_bone_rot70");
            this._lusy_bone_rot73 = this._lusy_bone_rot72.FindById<ContainerNode>("lusy_bone_rot73");
            this._lusy_bone_rot75 = this._lusy_bone_rot74.FindById<ContainerNode>("lusy_bone_rot75");
            this._lusy_bone_rot76 = this._lusy_bone_rot74.FindById<ContainerNode>("lusy_bone_rot76");
            this._lusy_bone_rot19 = this._lusy_bone_rot18.FindById<ContainerNode>("lusy_bone_rot19");
            this._bone9 = this._bone8.FindById<ContainerNode>("bone9");
            this._bone14 = this._bone13.FindById<ContainerNode>("bone14");
            this._bone19 = this._bone18.FindById<ContainerNode>("bone19");
            this._bone23 = this._bone22.FindById<ContainerNode>("bone23");
            this._bone28 = this._bone27.FindById<ContainerNode>("bone28");
            this._bone56 = this._bone55.FindById<ContainerNode>("bone56");
            this._bone60 = this._bone59.FindById<ContainerNode>("bone60");
            this._bone63 = this._bone62.FindById<ContainerNode>("bone63");
            this._bone40 = this._bone39.FindById<ContainerNode>("bone40");
            this._bone45 = this._bone44.FindById<ContainerNode>("bone45");
            this._lusy_3_all32 = this._lusy_3_all31.FindById<ContainerNode>("lusy_3_all32");
            this._lusy_3_all41 = this._lusy_3_all31.FindById<ContainerNode>("lusy_3_all41");
            this._lusy_3_all55 = this._lusy_3_all31.FindById<ContainerNode>("lusy_3_all55");
            this._lusy_3_all17 = this._lusy_3_all16.FindById<ContainerNode>("lusy_3_all17");
            this._lusy_3_all19 = this._lusy_3_all18.FindById<ContainerNode>("lusy_3_all19");
            this._lusy_3_all26 = this._lusy_3_all25.FindById<ContainerNode>("lusy_3_all26");
            this._lusy_3_all28 = this._lusy_3_all27.FindById<ContainerNode>("lusy_3_all28");
            this._lusy_bone_rot29 = this._lusy_bone_rot28.FindById<ContainerNode>("lusy_bone_rot29");
            this._lusy_bone_rot38 = this._lusy_bone_rot37.FindById<ContainerNode>("lusy_bone_rot38");
            this._lusy_bone_rot44 = this._lusy_bone_rot43.FindById<ContainerNode>("lusy_bone_rot44");
            this._lusy_bone_rot50 = this._lusy_bone_rot49.FindById<ContainerNode>("lusy_bone_rot50");
            this._lusy_bone_rot55 = this._lusy_bone_rot54.FindById<ContainerNode>("lusy_bone_rot55");
            this._lusy_bone_rot65 = this._lusy_bone_rot64.FindById<ContainerNode>("lusy_bone_rot65");
            this._lusy_bone_rot71 = this._lusy_bone_rot70.FindById<ContainerNode>("lusy_bone_rot71");
            this._bone10 = this._bone9.FindById<ContainerNode>("bone10");
            this._bone15 = this._bone14.FindById<ContainerNode>("bone15");
            this._bone20 = this._bone19.FindById<ContainerNode>("bone20");
            this._bone24 = this._bone23.FindById<ContainerNode>("bone24");
            this._bone29 = this._bone28.FindById<ContainerNode>("bone29");
            this._bone57 = this._bone56.FindById<ContainerNode>("bone57");
            this._bone41 = this._bone40.FindById<ContainerNode>("bone41");
            this._bone46 = this._bone45.FindById<ContainerNode>("bone46");
            this._lusy_3_all33 = this._lusy_3_all32.FindById<ContainerNode>("lusy_3_all33");
            this._lusy_3_all42 = this._lusy_3_all41.FindById<ContainerNode>("lusy_3_all42");
            this._lusy_3_all47 = this._lusy_3_all41.FindById<ContainerNode>("lusy_3_all47");
            this._lusy_3_all56 = this._lusy_3_all55.FindById<ContainerNode>("lusy_3_all56");
            this._lusy_3_all63 = this._lusy_3_all55.FindById<ContainerNode>("lusy_3_all63");
            this._lusy_3_all20 = this._lusy_3_all19.FindById<ContainerNode>("lusy_3_all20");
            this._lusy_3_all29 = this._lusy_3_all28.FindById<ContainerNode>("lusy_3_all29");
            this._lusy_bone_rot30 = this._lusy_bone_rot29.FindById<ContainerNode>("lusy_bone_rot30");
            this._lusy_bone_rot39 = this._lusy_bone_rot38.FindById<ContainerNode>("lusy_bone_rot39");
            this._lusy_bone_rot45 = this._lusy_bone_rot44.FindById<ContainerNode>("lusy_bone_rot45");
            this._lusy_bone_rot51 = this._lusy_bone_rot50.FindById<ContainerNode>("lusy_bone_rot51");
            this._lusy_bone_rot56 = this._lusy_bone_rot55.FindById<ContainerNode>("lusy_bone_rot56");
            this._lusy_bone_rot66 = this._lusy_bone_rot65.FindById<ContainerNode>("lusy_bone_rot66");
            this._bone11 = this._bone10.FindById<ContainerNode>("bone11");
            this._bone16 = this._bone15.FindById<ContainerNode>("bone16");
            this._bone21 = this._bone20.FindById<ContainerNode>("bone21");
            this._bone25 = this._bone24.FindById<ContainerNode>("bone25");
            this._bone30 = this._bone29.FindById<ContainerNode>("bone30");
            this._bone58 = this._bone57.FindById<ContainerNode>("bone58");
            this._lusy_3_all34 = this._lusy_3_all33.FindById<ContainerNode>("lusy_3_all34");
            this._lusy_3_all43 = this._lusy_3_all42.FindById<ContainerNode>("lusy_3_all43");
            this._lusy_3_all48 = this._lusy_3_all47.FindById<ContainerNode>("lusy_3_all48");
            this._lusy_3_all57 = this._lusy_3_all56.FindById<ContainerNode>("lusy_3_all57");
            this._lusy_3_all64 = this._lusy_3_all63.FindById<ContainerNode>("lusy_3_all64");
            this._lusy_3_all21 = this._lusy_3_all20.FindById<ContainerNode>("lusy_3_all21");
            this._lusy_bone_rot31 = this._lusy_bone_rot30.FindById<ContainerNode>("lusy_bone_rot31");
            this._lusy_bone_rot40 = this._lusy_bone_rot39.FindById<ContainerNode>("lusy_bone_rot40");
            this._lusy_bone_rot46 = this._lusy_bone_rot45.FindById<ContainerNode>("lusy_bone_rot46");
            this._lusy_bone_rot52 = this._lusy_bone_rot51.FindById<ContainerNode>("lusy_bone_rot52");
            this._lusy_bone_rot57 = this._lusy_bone_rot56.FindById<ContainerNode>("lusy_bone_rot57");
            this._lusy_bone_rot67 = this._lusy_bone_rot66.FindById<ContainerNode>("lusy_bone_rot67");
            this._bone12 = this._bone11.FindById<ContainerNode>("bone12");
            this._bone17 = this._bone16.FindById<ContainerNode>("bone17");
            this._bone26 = this._bone25.FindById<ContainerNode>("bone26");
            this._bone31 = this._bone30.FindById<ContainerNode>("bone31");
            this._lusy_3_all35 = this._lusy_3_all34.FindById<ContainerNode>("lusy_3_all35");
            this._lusy_3_all44 = this._lusy_3_all43.FindById<ContainerNode>("lusy_3_all44");
            this._lusy_3_all49 = this._lusy_3_all48.FindById<ContainerNode>("lusy_3_all49");
            this._lusy_3_all58 = this._lusy_3_all57.FindById<ContainerNode>("lusy_3_all58");
            this._lusy_3_all65 = this._lusy_3_all64.FindById<ContainerNode>("lusy_3_all65");
            this._lusy_3_all22 = this._lusy_3_all21.FindById<ContainerNode>("lusy_3_all22");
            this._lusy_bone_rot32 = this._lusy_bone_rot31.FindById<ContainerNode>("lusy_bone_rot32");
            this._lusy_bone_rot41 = this._lusy_bone_rot40.FindById<ContainerNode>("lusy_bone_rot41");
            this._lusy_bone_rot47 = this._lusy_bone_rot46.FindById<ContainerNode>("lusy_bone_rot47");
            this._lusy_bone_rot53 = this._lusy_bone_rot52.FindById<ContainerNode>("lusy_bone_rot53");
            this._lusy_bone_rot58 = this._lusy_bone_rot57.FindById<ContainerNode>("lusy_bone_rot58");
            this._bone32 = this._bone31.FindById<ContainerNode>("bone32");
            this._lusy_3_all36 = this._lusy_3_all35.FindById<ContainerNode>("lusy_3_all36");
            this._lusy_3_all45 = this._lusy_3_all44.FindById<ContainerNode>("lusy_3_all45");
            this._lusy_3_all50 = this._lusy_3_all49.FindById<ContainerNode>("lusy_3_all50");
            this._lusy_3_all59 = this._lusy_3_all58.FindById<ContainerNode>("lusy_3_all59");
            this._lusy_3_all66 = this._lusy_3_all65.FindById<ContainerNode>("lusy_3_all66");
            this._lusy_bone_rot33 = this._lusy_bone_rot32.FindById<ContainerNode>("lusy_bone_rot33");
            this._lusy_bone_rot59 = this._lusy_bone_rot58.FindById<ContainerNode>("lusy_bone_rot59");
            this._bone33 = this._bone32.FindById<ContainerNode>("bone33");
            this._lusy_3_all37 = this._lusy_3_all36.FindById<ContainerNode>("lusy_3_all37");
            this._lusy_3_all46 = this._lusy_3_all45.FindById<ContainerNode>("lusy_3_all46");
            this._lusy_3_all51 = this._lusy_3_all50.FindById<ContainerNode>("lusy_3_all51");
            this._lusy_3_all60 = this._lusy_3_all59.FindById<ContainerNode>("lusy_3_all60");
            this._lusy_3_all67 = this._lusy_3_all66.FindById<ContainerNode>("lusy_3_all67");
            this._lusy_bone_rot34 = this._lusy_bone_rot33.FindById<ContainerNode>("lusy_bone_rot34");
            this._lusy_bone_rot60 = this._lusy_bone_rot59.FindById<ContainerNode>("lusy_bone_rot60");
            this._bone34 = this._bone33.FindById<ContainerNode>("bone34");
            this._lusy_3_all38 = this._lusy_3_all37.FindById<ContainerNode>("lusy_3_all38");
            this._lusy_3_all52 = this._lusy_3_all51.FindById<ContainerNode>("lusy_3_all52");
            this._lusy_3_all61 = this._lusy_3_all60.FindById<ContainerNode>("lusy_3_all61");
            this._lusy_3_all68 = this._lusy_3_all67.FindById<ContainerNode>("lusy_3_all68");
            this._lusy_bone_rot61 = this._lusy_bone_rot60.FindById<ContainerNode>("lusy_bone_rot61");
            this._bone35 = this._bone34.FindById<ContainerNode>("bone35");
            this._lusy_3_all39 = this._lusy_3_all38.FindById<ContainerNode>("lusy_3_all39");
            this._lusy_3_all53 = this._lusy_3_all52.FindById<ContainerNode>("lusy_3_all53");
            this._lusy_3_all62 = this._lusy_3_all61.FindById<ContainerNode>("lusy_3_all62");
            this._lusy_3_all69 = this._lusy_3_all68.FindById<ContainerNode>("lusy_3_all69");
            this._lusy_bone_rot62 = this._lusy_bone_rot61.FindById<ContainerNode>("lusy_bone_rot62");
            this._bone36 = this._bone35.FindById<ContainerNode>("bone36");
            this._lusy_3_all40 = this._lusy_3_all39.FindById<ContainerNode>("lusy_3_all40");
            this._lusy_3_all54 = this._lusy_3_all53.FindById<ContainerNode>("lusy_3_all54");
            this._lusy_3_all70 = this._lusy_3_all69.FindById<ContainerNode>("lusy_3_all70");
            this._lusy_3_all71 = this._lusy_3_all70.FindById<ContainerNode>("lusy_3_all71");
            this._lusy_3_all72 = this._lusy_3_all71.FindById<ContainerNode>("lusy_3_all72");
            this._lusy_3_all73 = this._lusy_3_all72.FindById<ContainerNode>("lusy_3_all73");
            this._lusy_3_all74 = this._lusy_3_all73.FindById<ContainerNode>("lusy_3_all74");
            this._lusy_3_all75 = this._lusy_3_all74.FindById<ContainerNode>("lusy_3_all75");

            // Called last, after every field in the class has been assigned.
            base.InitializeComponents();
        }
        #endregion
    }
}
