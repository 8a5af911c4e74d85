/*
 * Builds the animation action trees for a tally-box bonus round, covering the start, restore,
 * item-click, server-response and finish stages. Each public Build override casts the view and DTO
 * to the tally-box types and hands off to a private Get method that composes series and parallel
 * builders over state machines, text boxes and draw orders. The click stage stores the pressed and
 * other button indexes in fields, and the response stage reads them back, so a click must be built
 * before its response. The response first waits for the "PlayStartActions" channel opened by the
 * start stage to stop. It then animates coins, flies them into a box along Bezier curves and
 * updates box counters. When the DTO state carries both Click and Finish, it also collects every
 * box into the win amount.
 */
#region using

using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Utils.Bezier;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.AnimationActions.Transform;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using System.Linq;
using Evtero.Scene.V3.Widgets;

#endregion using

using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusGameActionBuilder : BonusActionBuilderBaseWithAnimationPlayer
    {
        /// <summary>
        /// Compared with dto.TallyBoxCurrentStep to detect the last box step. It also picks the pin
        /// centre that staying coins fly to in GetFlyActionsForLastWinnedCoins.
        /// </summary>
        private readonly int _lastBonusStep;
        /// <summary>
        /// Coin indexes whose flight curves bend through the left-side Bezier control point. All
        /// other coins use the right-side point, as do the final box flights, which pass null.
        /// </summary>
        private readonly int[] _leftCoinsIndexes;
        /// <summary>
        /// Written by BuildItemClickAnimation and used as an index into view.Buttons for the
        /// pressed button.
        /// </summary>
        private int _clickedButtonIndex;
        /// <summary>
        /// The other of the two buttons: a selected index of 0 gives 1, and any other index gives
        /// 0. GetResponseAnimations reads it to wait for that button's "up" state, so a response
        /// built before any click uses the default 0.
        /// </summary>
        private int _secondButtonIndex;

        /// <summary>
        /// Both values are stored as given. leftCoinsIndexes is searched with LINQ Contains each
        /// time a coin flight is built, so a null array throws ArgumentNullException at that point
        /// rather than here.
        /// </summary>
        public TallyBoxBonusGameActionBuilder(int lastBonusStep, int[] leftCoinsIndexes)
        {
            _lastBonusStep = lastBonusStep;
            _leftCoinsIndexes = leftCoinsIndexes;
        }

        /// <summary>
        /// Wraps the start sequence in a PlayInChannelAction on the channel "PlayStartActions".
        /// GetResponseAnimations waits on this same channel name, so the two strings must stay
        /// identical. The DTO must be a TallyBoxBonusDto, or the cast throws InvalidCastException.
        /// </summary>
        public override AbstractIntervalAction BuildStartAnimation(
            BonusViewBase bonusView,
            BonusDtoBase bonusGameDto,
            IChannelControllable animationPlayer)
        {
            var taillyBoxBonusView = (TallyBoxBonusGameView)bonusView;
            var taillyBoxBonusDataDto = (TallyBoxBonusDto)bonusGameDto;
            return new PlayInChannelAction(
                "PlayStartActions",
                GetStartAnimations(taillyBoxBonusView, taillyBoxBonusDataDto),
                animationPlayer,
                true);
        }

        /// <summary>
        /// Restore expects a TallyBoxBonusRestoreDto and returns its actions directly; nothing is
        /// played on the "PlayStartActions" channel here.
        /// </summary>
        public override AbstractIntervalAction BuildRestoreAnimation(
            BonusViewBase bonusView,
            BonusDtoBase bonusGameDto,
            IChannelControllable animationPlayer)
        {
            var taillyBoxBonusView = (TallyBoxBonusGameView)bonusView;
            var taillyBoxBonusDataDto = (TallyBoxBonusRestoreDto)bonusGameDto;
            return GetRestoreActions(taillyBoxBonusView, taillyBoxBonusDataDto);
        }

        /// <summary>
        /// The indexes are stored before the animation is built because GetItemClickAnimations
        /// reads only these fields and the view. The DTO and animation player are not used at this
        /// stage.
        /// </summary>
        public override AbstractIntervalAction BuildItemClickAnimation(
            BonusViewBase bonusView,
            int selectedIndex,
            BonusDtoBase bonusDtoBase,
            IChannelControllable animationPlayer)
        {
            _clickedButtonIndex = selectedIndex;
            _secondButtonIndex = selectedIndex == 0 ? 1 : 0;
            var taillyBoxBonusView = (TallyBoxBonusGameView)bonusView;
            return GetItemClickAnimations(taillyBoxBonusView);
        }

        /// <summary>
        /// The animation player is passed through so that the response can wait for the start
        /// channel to stop before moving any coin.
        /// </summary>
        public override AbstractIntervalAction BuildResponseAnimation(
            BonusViewBase bonusView,
            BonusDtoBase bonusGameDto,
            IChannelControllable animationPlayer)
        {
            var taillyBoxBonusView = (TallyBoxBonusGameView)bonusView;
            var taillyBoxBonusDataDto = (TallyBoxBonusDto)bonusGameDto;
            return GetResponseAnimations(taillyBoxBonusView, taillyBoxBonusDataDto, animationPlayer);
        }

        /// <summary>
        /// Finishing only returns the background sound to "default". The win count-up, the hiding
        /// of the buttons and the final prize sound all run earlier, in
        /// GetButtonsAndWinTextBoxFinalActions, as part of the response.
        /// </summary>
        public override AbstractIntervalAction BuildFinishAnimation(
            BonusViewBase bonusView,
            BonusDtoBase bonusGameDto,
            IChannelControllable animationPlayer)
        {
            var taillyBoxBonusView = (TallyBoxBonusGameView)bonusView;
            return new ChangeStateAction("default", () => taillyBoxBonusView.BackgroundSound.StateMachine);
        }

        /// <summary>
        /// Both assignments sit inside lambdas, so Disabled changes when the action runs, not when
        /// it is built. The start, restore and response sequences all end by calling this with
        /// true; a click calls it with false partway through its sequence.
        /// </summary>
        private static AbstractIntervalAction GetButtonsIsToucableActions(TallyBoxBonusGameView view, bool isTouchable)
        {
            return new ParallelInterval(new FuncIntervalAction(() =>
            {
                view.HeadButton.Disabled = !isTouchable;
            }), new FuncIntervalAction(() =>
            {
                view.TailsButton.Disabled = !isTouchable;
            }));
        }

        /// <summary>
        /// Pushes a zero-coin box below the 1500 base, with its coins node one above its multiplier
        /// node. For example, drawOrder 1 gives 1499 and 1500, and drawOrder 2 gives 1498 and 1499.
        /// Because drawOrder grows as the loop walks toward index 0, lower-index boxes end up
        /// lower.
        /// </summary>
        private static AbstractIntervalAction SetDrawOrderForDisabledTaillyBox(
            TallyBoxBonusGameView view,
            int drawOrder,
            int multiplayerIndex)
        {
            var tallyBoxCoins = view.TopLevelTaillyBoxesMultiplayers[multiplayerIndex];
            var tallyBoxMultiplayer = view.TaillyBoxesMultiplayers[multiplayerIndex];
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    tallyBoxMultiplayer.DrawOrder = 1500 - drawOrder;
                }),
                new FuncIntervalAction(() =>
                {
                    tallyBoxCoins.DrawOrder = 1500 - drawOrder + 1;
                }));
        }

        /// <summary>
        /// Raises a box above the base: drawOrder 2 gives the multiplier node 1502 and the coins
        /// node 1503. The last index (Count - 1) ignores drawOrder and uses the box count instead,
        /// so with 5 boxes it gets 1505 and 1506. The lambdas read dto when they run.
        /// </summary>
        private static AbstractIntervalAction SetDrawOrderForTaillyBox(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            int drawOrder,
            int multiplayerIndex)
        {
            var tallyBoxCoins = view.TopLevelTaillyBoxesMultiplayers[multiplayerIndex];
            var tallyBoxMultiplayer = view.TaillyBoxesMultiplayers[multiplayerIndex];
            if (multiplayerIndex == dto.CoinsDto.TallyBoxCoins.Count - 1)
            {
                return new ParallelInterval(
                    new FuncIntervalAction(() =>
                    {
                        tallyBoxMultiplayer.DrawOrder = 1500 + dto.CoinsDto.TallyBoxCoins.Count;
                    }),
                    new FuncIntervalAction(() =>
                    {
                        tallyBoxCoins.DrawOrder = 1500 + dto.CoinsDto.TallyBoxCoins.Count + 1;
                    }));
            }

            return new ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    tallyBoxMultiplayer.DrawOrder = 1500 + drawOrder;
                }),
                new FuncIntervalAction(() =>
                {
                    tallyBoxCoins.DrawOrder = 1500 + drawOrder + 1;
                }));
        }

        /// <summary>
        /// Puts the flying tail two above its box's multiplier node, so it draws over both box
        /// nodes; drawOrder 3 gives 1505. For the last index it becomes 1500 + Count + 1, matching
        /// that box's coins node (1506 with 5 boxes). Unlike the box orders, this value is computed
        /// when the method runs.
        /// </summary>
        private static AbstractIntervalAction SetDrawOrderForFlyingTails(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            int drawOrder,
            int multiplayerIndex)
        {
            var flyTail = view.FlyFromTailsToPrizeBox[multiplayerIndex];
            var flyDrawOrder = 1500 + drawOrder + 2;
            if (multiplayerIndex == dto.CoinsDto.TallyBoxCoins.Count - 1)
            {
                flyDrawOrder = 1500 + dto.CoinsDto.TallyBoxCoins.Count + 1;
            }

            return new FuncIntervalAction(() =>
            {
                flyTail.DrawOrder = flyDrawOrder;
            });
        }

        private static AbstractIntervalAction GetActionsBeforeCoinsActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // HasFlag with a combined value is true only when both the Click and Finish bits are
            // set. Only then does the sequence first wait for both buttons to reach "lock"
            // together.
            if (dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish))
            {
                actionBuilder.Add(new ParallelInterval(
                    new WaitStateAction(
                        "lock",
                        new StateMachineSource(() => view.HeadButton.StateMachine)),
                    new WaitStateAction(
                        "lock",
                        new StateMachineSource(() => view.TailsButton.StateMachine))));
            }

            // After the optional lock wait, a 300 ms pause comes before the coin rotation sound
            // starts. GetResponseAnimations stops that sound after the box updates.
            actionBuilder.Add(new DelayAction(300));
            actionBuilder.Add(
                new ChangeStateAction(
                    "play",
                    () => view.CoinsRotationSound.StateMachine));

            return actionBuilder.Build();
        }

        /// <summary>
        /// Used only by GetStayCoinsActions. After 20 ms it waits for the win render target to
        /// reach "show_3", holds it for 500 ms, then sets it back to "default".
        /// </summary>
        private static AbstractIntervalAction GetTurnOnWinCoinsStateActions(TallyBoxBonusGameView view)
        {
            return new SeriesAction(new DelayAction(20),
                new WaitStateAction(
                    "show_3",
                    new StateMachineSource(() => view.WinRenderTarget.StateMachine)),
                new DelayAction(500),
                new ChangeStateAction(
                    "default",
                    () => view.WinRenderTarget.StateMachine));
        }

        /// <summary>
        /// Sends every staying and losing coin to its FirstState at the same time. The parallel
        /// group ends only when the slowest coin reaches its state, so the response sequence holds
        /// until then.
        /// </summary>
        private static AbstractIntervalAction GetCoinsFirstStateActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var coinData in dto.CoinsDto.StayCoins)
            {
                actionBuilder.Add(new WaitStateAction(
                    coinData.FirstState,
                    new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine)));
            }

            foreach (var coinData in dto.CoinsDto.LosesCoins)
            {
                actionBuilder.Add(new WaitStateAction(
                    coinData.FirstState,
                    new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine)));
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// Returns the left control point only when an index is given and appears in
        /// _leftCoinsIndexes. A null index, as passed by GetFinalFlyActions, always yields the
        /// right-side point.
        /// </summary>
        private Vector2D CalculateMiddleBeziereVector(int? coinId)
        {
            if (coinId.HasValue && _leftCoinsIndexes.Contains(coinId.Value))
            {
                return TallyBoxBonusConstants.LeftSideCoinBezierControlPoint;
            }

            return TallyBoxBonusConstants.RightSideCoinBezierControlPoint;
        }

        private static AbstractIntervalAction GetStartAnimations(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            // The outer series plays the intro sound and writes the initial win amount, then runs
            // a parallel block, a 500 ms pause, and two further steps.
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            actionBuilder.Add(
                new ChangeStateAction("play", () => view.IntroSound.StateMachine));
            actionBuilder.Add(new ChangeTextAction(
                dto.InitialWinAmount.ToCommaSeparatedStringWithFractional(),
                () => view.WinAmountTextBox));

            // Despite its name, this parallel builder collects the box label texts, their draw
            // orders and the background sound start.
            var setColorStateAction = ParallelActionBuilder.CreateActionBuilder();
            // Iterates over the view's label slots but fills only as many as there are initial
            // values. Slots beyond TallyBoxInitialValues.Count keep whatever text they had.
            for (var i = 0; i < view.TaillyBoxesMultiplayerTexts.Length; i++)
            {
                if (i < dto.TallyBoxInitialValues.Count)
                {
                    var tallyBoxTxt = view.TaillyBoxesMultiplayerTexts[i];
                    // Each label shows "X" followed by its value; for example, value 3 becomes
                    // "X3".
                    setColorStateAction.Add(new ChangeTextAction(string.Format(
                        "X{0}",
                        dto.TallyBoxInitialValues[i]), () => tallyBoxTxt));
                    // Copies i so the lambda captures this iteration's value; the for-loop
                    // variable is shared, and all lambdas would otherwise see its final value.
                    // Label i gets draw order 1500 + i, so later labels draw above earlier ones.
                    var index = i;
                    setColorStateAction.Add(
                        new FuncIntervalAction(() => tallyBoxTxt.DrawOrder = 1500 + index));
                }
            }

            setColorStateAction.Add(
                new ChangeStateAction(
                    "play",
                    () => view.BackgroundSound.StateMachine));
            var colorizerTaillyBoxTextAction = setColorStateAction.Build();

            // This is the same builder instance as setColorStateAction, not a new one, so the Adds
            // that follow go into the builder already built once above.
            var textColorizerStateActionBuilder = setColorStateAction;
            foreach (var coinData in dto.CoinsDto.InitialCoinValues)
            {
                textColorizerStateActionBuilder.Add(new WaitStateAction(
                    coinData.FirstState,
                    new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine)));
            }

            textColorizerStateActionBuilder.Add(new WaitStateAction(
                "intro",
                new StateMachineSource(() => view.HeadButton.StateMachine)));
            textColorizerStateActionBuilder.Add(new WaitStateAction(
                "intro",
                new StateMachineSource(() => view.TailsButton.StateMachine)));
            // The buttons become touchable only after the coins reach their first states and both
            // buttons reach "intro".
            textColorizerStateActionBuilder.Add(GetButtonsIsToucableActions(view, true));
            var textColorizerStateAction = textColorizerStateActionBuilder.Build();
            // Waits for the intro to reach "anim". It then starts the box at
            // TallyBoxCoinsCount.Step, shows render target "show_0", and settles both buttons on
            // "intro_static".
            var introActionBuilder = new SeriesAction(
                new WaitStateAction(
                    "anim",
                    new StateMachineSource(() => view.Intro.StateMachine)),
                new ChangeStateAction(
                    "animation",
                    () => view.TaillyBoxesMultiplayers[dto.CoinsDto.TallyBoxCoinsCount.Step].StateMachine, true),
                new ChangeStateAction(
                    "show_0",
                    () => view.TaillyBoxRenderTarget.StateMachine, true),
                new ChangeStateAction(
                    "intro_static",
                    () => view.HeadButton.StateMachine,
                    true),
                new ChangeStateAction(
                    "intro_static",
                    () => view.TailsButton.StateMachine,
                    true));

            // The intro series and both colorizer actions run together, and the outer series
            // continues only after the longest of them ends.
            actionBuilder.Add(new ParallelInterval(
                introActionBuilder,
                colorizerTaillyBoxTextAction,
                textColorizerStateAction));
            actionBuilder.Add(new DelayAction(500));
            // The coins' SecondState changes are added to the same shared builder after its
            // earlier builds, and that builder is then built once more for the next step.
            foreach (var coinData in dto.CoinsDto.InitialCoinValues)
            {
                textColorizerStateActionBuilder.Add(new ChangeStateAction(
                    coinData.SecondState,
                    () => view.Coins[coinData.CoinIndex].StateMachine));
            }

            actionBuilder.Add(
                textColorizerStateActionBuilder.Build());
            // Lifts the current step's box one layer above the base, putting the multiplier node
            // at 1501 and the coins node at 1502 so the coins draw over it.
            actionBuilder.Add(
                new ParallelInterval(
                    new FuncIntervalAction(() =>
                    {
                        view.TaillyBoxesMultiplayers[dto.TallyBoxCurrentStep].DrawOrder = 1501;
                    }),
                    new FuncIntervalAction(() =>
                    {
                        view.TopLevelTaillyBoxesMultiplayers[dto.TallyBoxCurrentStep].DrawOrder = 1502;
                    })));

            return actionBuilder.Build();
        }

        private static AbstractIntervalAction GetRestoreActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusRestoreDto dto)
        {
            // Everything in restore is added to one parallel builder, so the states are set
            // together rather than in sequence. Only the individual wait actions inside it take
            // time.
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            // As in the start sequence, only label slots that have an initial value get an "X"
            // text; for example, value 2 becomes "X2".
            for (var i = 0; i < view.TaillyBoxesMultiplayerTexts.Length; i++)
            {
                if (i < dto.TallyBoxInitialValues.Count)
                {
                    var tallyBoxTxt = view.TaillyBoxesMultiplayerTexts[i];
                    actionBuilder.Add(new ChangeTextAction(string.Format(
                        "X{0}",
                        dto.TallyBoxInitialValues[i]), () => tallyBoxTxt));
                }
            }

            foreach (var boxValue in dto.TallyBoxCoins)
            {
                // A box with zero coins keeps its current counter text but still receives both of
                // its state changes below.
                if (boxValue.Coins > 0)
                {
                    actionBuilder.Add(new ChangeTextAction(
                        boxValue.Coins.ToString(),
                        () => view.TopLevelTaillyBoxesMultiplayers[boxValue.TaillyBoxIndex]));
                }

                actionBuilder.Add(new ChangeStateAction(
                    boxValue.CoinsCountState,
                    () => view.TopLevelTaillyBoxesMultiplayers[boxValue.TaillyBoxIndex].StateMachine));
                actionBuilder.Add(new ChangeStateAction(
                    boxValue.MultiplayerState,
                    () => view.TaillyBoxesMultiplayers[boxValue.TaillyBoxIndex].StateMachine));
            }

            actionBuilder.Add(new ChangeStateAction(
                "show_0",
                () => view.TaillyBoxRenderTarget.StateMachine));
            actionBuilder.Add(new ChangeStateAction(
                "play",
                () => view.BackgroundSound.StateMachine));
            actionBuilder.Add(
                new ParallelInterval(
                    new ChangeStateAction(
                        "intro_static",
                        () => view.HeadButton.StateMachine),
                    new ChangeStateAction(
                        "intro_static",
                        () => view.TailsButton.StateMachine)));
            actionBuilder.Add(new ChangeTextAction(
                dto.InitialWinAmount.ToCommaSeparatedStringWithFractional(),
                () => view.WinAmountTextBox));
            // Only coins that stayed are returned to their first state. Losing coins from earlier
            // rounds are not touched here.
            foreach (var coinData in dto.StayCoins)
            {
                actionBuilder.Add(new WaitStateAction(
                    coinData.FirstState,
                    new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine)));
            }

            // Buttons are re-enabled as part of the same parallel group, not after the other
            // restore actions finish.
            actionBuilder.Add(GetButtonsIsToucableActions(view, true));
            return actionBuilder.Build();
        }

        private AbstractIntervalAction GetMultiplayerFinalActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            // Without both the Click and Finish flags, a zero-length empty action is returned, so
            // GetResponseAnimations can add the result unconditionally.
            if (!dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish))
            {
                return new EmptyIntervalAction(0);
            }

            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // Coins still standing on the last step are flown into their box first. Either way, a
            // 500 ms pause follows before any box is collected.
            if (dto.CoinsDto.StayCoins.Count > 0)
            {
                actionBuilder.Add(GetFlyActionsForLastWinnedCoins(view, dto));
                actionBuilder.Add(new DelayAction(500));
            }
            else
            {
                actionBuilder.Add(new DelayAction(500));
            }

            // Running sum of coins times multiplier, which is shown on the multiplier text box
            // after each collected box.
            var tallyBoxCoinsCountForWinAmountTextBox = 0;
            var drawOrder = 1;
            // Walks the boxes from the last index down to 0. For example, with TallyBoxCoins
            // [2,0,3] and initial values [2,5,4]: index 2 (drawOrder 1) adds 3*4 for a total of
            // 12; index 1 is skipped as empty and given drawOrder 2; index 0 (drawOrder 3) adds
            // 2*2 for a total of 16.
            for (var i = dto.CoinsDto.TallyBoxCoins.Count - 1; i >= 0; i--)
            {
                var tallyBoxCoinsCount = dto.CoinsDto.TallyBoxCoins[i];
                // Empty boxes are only pushed below the base. They get no collecting state, no
                // flight and no share of the total.
                if (tallyBoxCoinsCount == 0)
                {
                    actionBuilder.Add(SetDrawOrderForDisabledTaillyBox(view, drawOrder, i));
                }
                else
                {
                    var tallyBoxCoins = view.TopLevelTaillyBoxesMultiplayers[i];
                    var tallyBoxMultiplayer = view.TaillyBoxesMultiplayers[i];
                    actionBuilder.Add(SetDrawOrderForTaillyBox(view, dto, drawOrder, i));
                    // The box's coins node and multiplier node both enter "collecting" together
                    // before the tail flies out to the prize box.
                    actionBuilder.Add(new ParallelInterval(
                        new ChangeStateAction("collecting",
                            () => tallyBoxCoins.StateMachine),
                        new ChangeStateAction(
                            "collecting",
                            () => tallyBoxMultiplayer.StateMachine)));
                    actionBuilder.Add(GetFinalFlyActions(view, dto, drawOrder, i));
                    // TallyBoxInitialValues must have an entry for every index of TallyBoxCoins,
                    // because it is read by the same index.
                    var tallyBoxMultiplayerValue = dto.TallyBoxInitialValues[i];
                    tallyBoxCoinsCountForWinAmountTextBox += tallyBoxCoinsCount * tallyBoxMultiplayerValue;
                    var tallyBoxCoinsCountText =
                        ((double)tallyBoxCoinsCountForWinAmountTextBox).ToCommaSeparatedStringWithFractional();
                    // The text is the running total followed by "x", formatted by
                    // ToCommaSeparatedStringWithFractional after converting the total to double.
                    actionBuilder.Add(
                        new ChangeTextAction(
                            string.Format("{0}x", tallyBoxCoinsCountText),
                            () => view.WinAmountMultiplayerTextBox));
                    actionBuilder.Add(new DelayAction(20));
                    actionBuilder.Add(new WaitAndChangeStateAction(
                        "multiplayer_increase_anim",
                        "multiplayer_static",
                        view.WinAmountParentTextBox,
                        true));
                    actionBuilder.Add(new ChangeStateAction(
                        "multiplayer_static",
                        () => view.WinAmountParentTextBox.StateMachine));
                    // For the last index, SetDrawOrderForTaillyBox ignores drawOrder, so this call
                    // writes the same count-based orders that were set before the collection.
                    if (i == dto.CoinsDto.TallyBoxCoins.Count - 1)
                    {
                        actionBuilder.Add(SetDrawOrderForTaillyBox(view, dto, drawOrder, i));
                    }
                }

                // drawOrder increases for every box, empty or not, so each box's layer depends on
                // its distance from the last index.
                ++drawOrder;
            }

            // The win-text and button finale is appended only after every box has been processed.
            actionBuilder.Add(GetButtonsAndWinTextBoxFinalActions(view, dto));
            return actionBuilder.Build();
        }

        private AbstractIntervalAction GetFinalFlyActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            int drawOrder,
            int taillyBoxIndex)
        {
            // Both positions are read when this method runs, which is at build time, before any
            // earlier action in the series has played.
            var flyTailPinCentre = view.FlyTailsPinCenters[taillyBoxIndex];
            var flyTail = view.FlyFromTailsToPrizeBox[taillyBoxIndex];
            var flyTailPos = flyTailPinCentre.TransformModel.Position;
            var prizeBoxPos = view.PrizeBoxPinCenter.TransformModel.Position;
            // Passing null makes every final flight use the right-side control point, whichever
            // box it starts from.
            var middleBeziereVector = CalculateMiddleBeziereVector(null);
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // The tail node is first snapped onto the box's pin centre, then layered, then sent
            // along the curve.
            actionBuilder.Add(new ChangePositionAction(
                () => flyTail,
                () => flyTailPinCentre));
            actionBuilder.Add(SetDrawOrderForFlyingTails(view, dto, drawOrder, taillyBoxIndex));
            var bezierMoveActionBuilder = new BezierReferenceMoveActionBuilder(
                flyTail, flyTailPos, prizeBoxPos, 500);
            bezierMoveActionBuilder.WithParams(middleBeziereVector);
            var action = bezierMoveActionBuilder.Build();
            // The sound start, the fly state, the curve move and the sound reset are siblings in
            // one parallel group, so the group ends with the curve move.
            actionBuilder.Add(
                new ParallelInterval(
                    new ChangeStateAction("play",
                        () => view.FinalFlyingTailSound.StateMachine),
                    new ChangeStateAction(
                        "fly",
                        () => flyTail.StateMachine),
                    action,
                    new ChangeStateAction("default",
                        () => view.FinalFlyingTailSound.StateMachine)));

            return actionBuilder.Build();
        }

        private static AbstractIntervalAction GetButtonsAndWinTextBoxFinalActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            // Run once, after all boxes are collected.
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            actionBuilder.Add(new ChangeStateAction("default",
                () => view.FinalFlyingTailSound.StateMachine));
            // Both buttons must reach "disappear" before the prize step starts.
            actionBuilder.Add(new ParallelInterval(
                new WaitStateAction("disappear",
                    new StateMachineSource(() => view.HeadButton.StateMachine)),
                new WaitStateAction("disappear",
                    new StateMachineSource(() => view.TailsButton.StateMachine))));

            actionBuilder.Add(new ParallelInterval(
                new WaitStateAction("final_prize",
                    new StateMachineSource(() => view.WinAmountParentTextBox.StateMachine)),
                new ChangeStateAction("play",
                    () => view.FinalPrizeSound.StateMachine)));
            // Counts the win text up from InitialWinAmount to WinAmount, with 1000f as the timing
            // argument.
            actionBuilder.Add(
                new AnimateTextProgressAction(
                    view.WinAmountTextBox,
                    dto.InitialWinAmount,
                    dto.WinAmount,
                    1000f, null, true));
            actionBuilder.Add(new WaitStateAction(
                "final_prize_inc",
                new StateMachineSource(() => view.WinAmountParentTextBox.StateMachine)));
            // The buttons are hidden only after the count-up and the "final_prize_inc" state.
            actionBuilder.Add(new ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    view.HeadButton.Visible = false;
                }),
                new FuncIntervalAction(() =>
                {
                    view.TailsButton.Visible = false;
                })));
            actionBuilder.Add(new ChangeStateAction("default",
                () => view.FinalPrizeSound.StateMachine));
            // The closing 1000 ms pause is part of the response, which ends before
            // BuildFinishAnimation's sound reset.
            actionBuilder.Add(new DelayAction(1000));
            return actionBuilder.Build();
        }

        /// <summary>
        /// Used only on the last step with the finish flags set and staying coins present. It flies
        /// those coins into the pin of box _lastBonusStep and then updates the counter of the box
        /// at TallyBoxCoinsCount.Step.
        /// </summary>
        private AbstractIntervalAction GetFlyActionsForLastWinnedCoins(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            actionBuilder.Add(new SeriesAction(
                new ChangeStateAction("animation",
                    () => view.TaillyBoxesMultiplayers[dto.CoinsDto.TallyBoxCoinsCount.Step].StateMachine),
                new ChangeStateAction(
                    "show_0",
                    () => view.TaillyBoxRenderTarget.StateMachine),
                new DelayAction(400)));
            // Lifts the current step's coins node to the step plus 1502; for example, step 3 gives
            // 1505.
            parallelActionBuilder.Add(
                new FuncIntervalAction(() =>
                {
                    view.TopLevelTaillyBoxesMultiplayers[dto.TallyBoxCurrentStep].DrawOrder =
                        dto.TallyBoxCurrentStep + 1500 + 2;
                }));
            // The same parallel builder is built here and then receives more actions, and it is
            // built again below.
            actionBuilder.Add(parallelActionBuilder.Build());
            // The target is always the pin of _lastBonusStep, not the pin of the step named in the
            // coin count.
            var taillyBoxPinCentre = view.FlyTailsPinCenters[_lastBonusStep];
            parallelActionBuilder.Add(new ChangeStateAction(
                "play",
                () => view.WinSound.StateMachine));
            // Each coin is handled the same way: it changes to SecondState, its tail snaps onto
            // it, and the tail flies to the pin along a curve bent left or right by
            // CalculateMiddleBeziereVector.
            foreach (var coinData in dto.CoinsDto.StayCoins)
            {
                // The start and end positions are read at build time.
                var flyCoinPost = view.Coins[coinData.CoinIndex].TransformModel.Position;
                var taillyBoxTransferCoinsPos = taillyBoxPinCentre.TransformModel.Position;
                var middleBeziereVector =
                    CalculateMiddleBeziereVector(coinData.CoinIndex);
                parallelActionBuilder.Add(new ChangeStateAction(coinData.SecondState,
                    () => view.Coins[coinData.CoinIndex].StateMachine));
                var flyTail = view.FlyTails[coinData.CoinIndex];
                parallelActionBuilder.Add(new ChangePositionAction(
                    () => flyTail,
                    () => view.Coins[coinData.CoinIndex]));
                var bezierMoveActionBuilder =
                    new BezierReferenceMoveActionBuilder(flyTail, flyCoinPost, taillyBoxTransferCoinsPos, 500);
                bezierMoveActionBuilder.WithParams(middleBeziereVector);
                var action = bezierMoveActionBuilder.Build();
                parallelActionBuilder.Add(
                    new SeriesAction(new ChangeStateAction("play",
                            () => view.FlyingTailSound.StateMachine),
                        new ChangeStateAction("fly", () => flyTail.StateMachine),
                        action,
                        new ChangeStateAction("default",
                            () => view.FlyingTailSound.StateMachine)));
            }

            parallelActionBuilder.Add(new ChangeStateAction("default",
                () => view.WinSound.StateMachine));
            actionBuilder.Add(parallelActionBuilder.Build());
            // The counter text and state for the box are set after all flights end, with a 200 ms
            // gap between them and a 400 ms pause afterwards.
            actionBuilder.Add(new ChangeTextAction(
                dto.CoinsDto.TallyBoxCoinsCount.Value,
                () => view.TopLevelTaillyBoxesMultiplayers[dto.CoinsDto.TallyBoxCoinsCount.Step]));
            actionBuilder.Add(new DelayAction(200));
            actionBuilder.Add(new ChangeStateAction(dto.CoinsDto.TallyBoxCoinsCount.State,
                () => view.TopLevelTaillyBoxesMultiplayers[dto.CoinsDto.TallyBoxCoinsCount.Step].StateMachine));
            actionBuilder.Add(new DelayAction(400));
            return actionBuilder.Build();
        }

        private AbstractIntervalAction GetItemClickAnimations(TallyBoxBonusGameView view)
        {
            // Both indexes come from the fields set by BuildItemClickAnimation. view.Buttons must
            // have an entry at each of them.
            var clickedButton = view.Buttons[_clickedButtonIndex];
            var secondButton = view.Buttons[_secondButtonIndex];

            var clickedButtonActionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // The other button must reach "intro_static" before the pressed button goes "down".
            clickedButtonActionBuilder.Add(new WaitStateAction("intro_static",
                new StateMachineSource(() => secondButton.StateMachine)));
            clickedButtonActionBuilder.Add(new WaitStateAction("down",
                new StateMachineSource(() => clickedButton.StateMachine)));
            clickedButtonActionBuilder.Add(new ChangeStateAction("default",
                () => view.Intro.StateMachine));
            // Both buttons are disabled here and stay disabled until GetResponseAnimations
            // re-enables them at its end.
            clickedButtonActionBuilder.Add(GetButtonsIsToucableActions(view, false));
            clickedButtonActionBuilder.Add(new ChangeStateAction("play",
                () => view.ButtonClickSound.StateMachine));
            clickedButtonActionBuilder.Add(new DelayAction(300));
            clickedButtonActionBuilder.Add(new WaitStateAction("intro_static",
                new StateMachineSource(() => clickedButton.StateMachine)));
            // The sequence ends with the pressed button back on "intro_static" and the other one
            // on "lock", then the click sound is stopped.
            clickedButtonActionBuilder.Add(new WaitStateAction("lock",
                new StateMachineSource(() => secondButton.StateMachine)));
            clickedButtonActionBuilder.Add(new ChangeStateAction("default",
                () => view.ButtonClickSound.StateMachine));
            return clickedButtonActionBuilder.Build();
        }

        private AbstractIntervalAction GetResponseAnimations(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            IChannelControllable animationPlayer)
        {
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // Blocks until the "PlayStartActions" channel from BuildStartAnimation has stopped, so
            // the response never overlaps the start sequence.
            actionBuilder.Add(new WaitForChannelStopAction("PlayStartActions",
                animationPlayer));
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            var secondButton = view.Buttons[_secondButtonIndex];
            actionBuilder.Add(GetActionsBeforeCoinsActions(view, dto));
            actionBuilder.Add(GetCoinsFirstStateActions(view, dto));
            var stayCoinsAction = GetStayCoinsActions(view, dto);
            parallelActionBuilder.Add(stayCoinsAction);
            actionBuilder.Add(parallelActionBuilder.Build());
            // Picks the pin that losing coins fly to. Normally this is the pin at
            // TallyBoxCoinsCount.Step. On the last step with both finish flags set and a non-zero
            // previous step, it is the previous step's pin instead; for example, a previous step
            // of 2 gives pin 2, while a previous step of 0 keeps the current pin.
            var losesCoinsActions = view.FlyTailsPinCenters[dto.CoinsDto.TallyBoxCoinsCount.Step];
            if (dto.TallyBoxCurrentStep == _lastBonusStep &&
                dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish)
                && dto.CoinsDto.PreviousTallyBoxCoinsCount.Step != 0)
            {
                losesCoinsActions = view.FlyTailsPinCenters[dto.CoinsDto.PreviousTallyBoxCoinsCount.Step];
            }

            actionBuilder.Add(GetLosesCoinsActions(view, dto, losesCoinsActions));
            actionBuilder.Add(parallelActionBuilder.Build());
            // The counter to update is normally the current count's step. It switches to the
            // previous step only when coins stayed on the last step in a finished state, because
            // GetFlyActionsForLastWinnedCoins updates the current step itself.
            var tallyBoxStep = dto.CoinsDto.TallyBoxCoinsCount.Step;
            if (dto.CoinsDto.StayCoins.Count > 0 &&
                dto.TallyBoxCurrentStep == _lastBonusStep &&
                dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish))
            {
                tallyBoxStep = dto.CoinsDto.PreviousTallyBoxCoinsCount.Step;
            }

            actionBuilder.Add(GetActionsForCurrentTaillyBox(view, dto, tallyBoxStep));
            actionBuilder.Add(GetActionsForPreviewTaillyBox(view, dto));
            actionBuilder.Add(new ChangeStateAction("default",
                () => view.CoinsRotationSound.StateMachine));
            // Returns an empty action unless both the Click and Finish flags are set.
            var multiplayerFinalActions = GetMultiplayerFinalActions(view, dto);
            actionBuilder.Add(multiplayerFinalActions);
            // Only when neither the last step nor a finished state applies, the box at
            // TallyBoxCurrentStep starts its "animation" after 200 ms.
            if (dto.TallyBoxCurrentStep != _lastBonusStep &&
                !dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish))
            {
                actionBuilder.Add(new DelayAction(200));
                actionBuilder.Add(new ChangeStateAction(
                    "animation",
                    () => view.TaillyBoxesMultiplayers[dto.TallyBoxCurrentStep].StateMachine));
            }

            actionBuilder.Add(parallelActionBuilder.Build());
            // The buttons are re-enabled only after the other button reaches "up", which ends the
            // block set by the click sequence.
            actionBuilder.Add(new WaitStateAction("up",
                new StateMachineSource(() => secondButton.StateMachine)));
            actionBuilder.Add(GetButtonsIsToucableActions(view, true));
            return actionBuilder.Build();
        }

        private AbstractIntervalAction GetStayCoinsActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            // Staying coins celebrate here only before the last step. On the last step they fly
            // into the box from GetMultiplayerFinalActions instead, and otherwise this returns an
            // empty parallel group.
            if (dto.TallyBoxCurrentStep != _lastBonusStep &&
                dto.CoinsDto.StayCoins.Count > 0)
            {
                parallelActionBuilder.Add(new ChangeStateAction("play",
                    () => view.WinSound.StateMachine));
                foreach (var coinData in dto.CoinsDto.StayCoins)
                {
                    // Each staying coin runs to its SecondState alongside the win sound and the
                    // render-target flash.
                    parallelActionBuilder.Add(new WaitStateAction(coinData.SecondState,
                        new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine)));
                }

                parallelActionBuilder.Add(new ChangeStateAction("default",
                    () => view.WinSound.StateMachine));
                parallelActionBuilder.Add(GetTurnOnWinCoinsStateActions(view));
            }

            return parallelActionBuilder.Build();
        }

        private AbstractIntervalAction GetActionsForPreviewTaillyBox(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto)
        {
            // Updates the previous box only on the last step, when a previous count exists and
            // carries a non-empty State. Otherwise a zero-length empty action is returned.
            if (dto.TallyBoxCurrentStep == _lastBonusStep &&
                dto.CoinsDto.PreviousTallyBoxCoinsCount != null &&
                !string.IsNullOrEmpty(dto.CoinsDto.PreviousTallyBoxCoinsCount.State))
            {
                // The previous count is written into the win-coins label of that box and its state
                // is applied to the box's multiplier node.
                return new SeriesAction(
                    new ChangeTextAction(
                        dto.CoinsDto.PreviousTallyBoxCoinsCount.Value,
                        () => view.TaillyBoxWinCoinsTexts[dto.CoinsDto.PreviousTallyBoxCoinsCount.Step]),
                    new ChangeStateAction(
                        dto.CoinsDto.PreviousTallyBoxCoinsCount.State,
                        () => view.TaillyBoxesMultiplayers[dto.CoinsDto.PreviousTallyBoxCoinsCount.Step]
                            .StateMachine));
            }

            return new EmptyIntervalAction(0);
        }

        private static AbstractIntervalAction GetActionsForCurrentTaillyBox(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            int taillyBoxIndex)
        {
            // Writes the count text into the top-level node at taillyBoxIndex and applies the
            // count's State to the multiplier node.
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            actionBuilder.Add(new ChangeTextAction(
                dto.CoinsDto.TallyBoxCoinsCount.Value,
                () => view.TopLevelTaillyBoxesMultiplayers[taillyBoxIndex]));
            actionBuilder.Add(new ChangeStateAction(
                dto.CoinsDto.TallyBoxCoinsCount.State,
                () => view.TaillyBoxesMultiplayers[taillyBoxIndex].StateMachine));
            // The top-level node receives the same State only when some coins were lost this
            // round.
            if (dto.CoinsDto.LosesCoins.Count > 0)
            {
                actionBuilder.Add(new ChangeStateAction(
                    dto.CoinsDto.TallyBoxCoinsCount.State,
                    () => view.TopLevelTaillyBoxesMultiplayers[taillyBoxIndex].StateMachine));
            }

            return actionBuilder.Build();
        }

        private AbstractIntervalAction GetLosesCoinsActions(
            TallyBoxBonusGameView view,
            TallyBoxBonusDto dto,
            ContainerNode flyTailPinCentre)
        {
            // Every losing coin is animated at the same time in one parallel group.
            var losesCoinsActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var coinData in dto.CoinsDto.LosesCoins)
            {
                var delay = 0;
                // In a finished state, each coin's animation waits 500 ms before starting, which
                // gives the buttons' "lock" states time to begin.
                if (dto.BonusGameState.HasFlag(BonusGameState.Click | BonusGameState.Finish))
                {
                    delay = 500;
                }

                // The coin's own change to SecondState runs beside its tail flight, not before it.
                losesCoinsActionBuilder.Add(new SeriesAction(new DelayAction(delay),
                    new WaitStateAction(coinData.SecondState,
                        new StateMachineSource(() => view.Coins[coinData.CoinIndex].StateMachine))));
                var flyTail = view.FlyTails[coinData.CoinIndex];
                // The coin and pin positions are read at build time, before
                // GetActionsBeforeCoinsActions and the first-state waits have played.
                var flyCoinPost = view.Coins[coinData.CoinIndex].TransformModel.Position;
                var taillyBoxTransferCoinsPos = flyTailPinCentre.TransformModel.Position;
                var middleBeziereVector =
                    CalculateMiddleBeziereVector(coinData.CoinIndex);
                losesCoinsActionBuilder.Add(new ChangePositionAction(
                    () => flyTail,
                    () => view.Coins[coinData.CoinIndex]));
                var bezierMoveActionBuilder =
                    new BezierReferenceMoveActionBuilder(flyTail, flyCoinPost, taillyBoxTransferCoinsPos, 500);
                bezierMoveActionBuilder.WithParams(middleBeziereVector);
                var action = bezierMoveActionBuilder.Build();
                // After the shared delay, the flight sound starts, then after 100 ms the tail
                // enters "fly" and moves along the curve. The sound is reset when the move ends.
                losesCoinsActionBuilder.Add(new SeriesAction(new DelayAction(delay),
                    new ChangeStateAction("play",
                        () => view.FlyingTailSound.StateMachine),
                    new DelayAction(100),
                    new ChangeStateAction("fly", () => flyTail.StateMachine),
                    action,
                    new ChangeStateAction("default",
                        () => view.FlyingTailSound.StateMachine)));
            }

            return losesCoinsActionBuilder.Build();
        }
    }
}
