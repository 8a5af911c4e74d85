/*
 * Builds the animation sequences for the coin-grab feature's intro and finish as trees of series
 * and parallel interval actions. OnInitialize must run before any builder, because it caches the
 * scene nodes, random source, slot event dispatcher and event bus publisher that the builders
 * read. FillAnimationSets maps "Intro Set" to IntroSetFunc and "End Set" to EndSetFunc. EndSetFunc
 * loads the finish-popup resource and passes it to GetCoinGrabEndAnimation, which chains
 * sticky-icon flashes, the cash link popup, the payout count-up, two event-bus updates, the end
 * popup and disposal of the resource. Several steps are virtual hooks that return empty actions or
 * zero here, so subclasses can fill them in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
    internal class CoinsGrabFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// These node fields are found by name in OnInitialize and stay null until it runs; most
        /// are read through lambdas that the actions evaluate, not while the actions are being
        /// built.
        /// </summary>
        protected ControlNode LogoBaseGame;
        protected AbstractNode RootScene;
        protected ControlNode TextContainer;
        protected ISlotEventDispatcher SlotEventDispatcher;
        protected AbstractNode TextBox;
        protected ControlNode Explosion;
        protected ContainerNode HolderRespin;
        protected ContainerNode HolderRegular;
        protected ControlNode WinAmountContainer;

        /// <summary>
        /// When true, GetFlowPayAnimation skips the grand jackpot flow and the per-icon jackpot
        /// popups.
        /// </summary>
        protected readonly bool IsJackpotDelayed;
        /// <summary>
        /// Picks which lightning sound node plays for each paid icon in GetFlowPayAnimation.
        /// </summary>
        protected Random Random;

        private IEventBusPublisher _eventBusPublisher;

        /// <summary>
        /// Jackpot presentation is not delayed unless a caller passes true.
        /// </summary>
        public CoinsGrabFeatureActionSource(bool isJackpotDelayed = false)
        {
            IsJackpotDelayed = isJackpotDelayed;
        }

        /// <summary>
        /// Each entry takes the view info and action context and returns one action for that named
        /// set.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>()
            {
                { "Intro Set", IntroSetFunc },
                { "End Set", EndSetFunc }
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            RootScene = featureInitializeContext.RootScene;
            WinAmountContainer = RootScene.BfSearch<ControlNode>("win_amount");
            TextContainer = RootScene.BfSearch<ControlNode>("respin");
            Explosion = RootScene.BfSearch<ControlNode>("explosion");
            // Searched under Explosion rather than the root, so Explosion must be found first.
            TextBox = Explosion.BfSearch<AbstractNode>("numm_fs");
            HolderRespin = RootScene.BfSearch<ContainerNode>("feature_holder_coingrab");
            HolderRegular = RootScene.BfSearch<ContainerNode>("holder_feature");
            LogoBaseGame = RootScene.BfSearch<ControlNode>("RS_logo");
            Random = featureInitializeContext.Random;
            SlotEventDispatcher = featureInitializeContext.EventDispatcher;
            _eventBusPublisher = featureInitializeContext.EventBusPublisher;
        }

        protected virtual string GetNameByPosition(ReelLinePositionIconInfo iconInfo, ScatterBucksWinInfos winInfos)
        {
            return String.Format("reel{0}_line{1}", iconInfo.ReelIndex, iconInfo.LineIndex);
        }

        protected virtual string GetNameByPosition(ReelLinePositionIconInfo iconInfo)
        {
            return String.Format("reel{0}_line{1}", iconInfo.ReelIndex, iconInfo.LineIndex);
        }

        /// <summary>
        /// Hook run once before the per-icon payouts; through the ref parameter an override can add
        /// its jackpot sums to the running total that each later icon's text builds on. The base
        /// adds nothing and plays nothing.
        /// </summary>
        protected virtual AbstractIntervalAction ShowOtherJackpotPopups(CoinsGrabFeatureDto dto, ISlotEventDispatcher slotEventDispatcher,
            AbstractNode winAmountText, ControlNode winAmountContainer, ref double prizePoolText)
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// All branches run in parallel; which ones are added depends on whether the respin feature
        /// has finished.
        /// </summary>
        protected virtual AbstractIntervalAction IntroSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var dto = (CoinsGrabFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            parallelActionBuilder.Add(new ShowPopupAction("ShowWelcomeCoinGrabPopupEvent", SlotEventDispatcher, null));
            // Respin still running: the welcome popup, the logo "show" state after a 200 delay,
            // and a reset of the respin indicator.
            if (!dto.IsRespinFeatureFinish)
            {
                parallelActionBuilder.Add(new SeriesAction(
                    new DelayAction(200),
                    SetLogoBaseGameState("show")));
                parallelActionBuilder.Add(RespinIndicatorComplete(false));
            }
            else
            {
                // Respin finished: the explosion text box gets the literal "3" and the explosion
                // switches to "show".
                parallelActionBuilder.Add(new SeriesAction(
                    new ChangeTextAction(3.ToString(), () => TextBox, true),
                    new ChangeStateAction("show", () => Explosion.StateMachine)));
            }
            return parallelActionBuilder.Build();
        }


        protected virtual AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var dto = (CoinsGrabFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var resourceInfo = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/coinGrabFinish/scene.object");

            // The finish popup goes into the respin holder or the regular holder, and the jackpot
            // total starts at the DTO's win amount.
            ContainerNode holder = dto.IsRespinFeatureFinish ? HolderRespin : HolderRegular;
            var jackpotWin = new JackpotWin {TotalWinAmount = dto.WinAmount};

            return GetCoinGrabEndAnimation(holder, resourceInfo, actionFeatureContext, featureBuilderViewInfo, dto, jackpotWin);
        }

        /// <summary>
        /// Node lookups in StickyIconsAnimation and GetFlowPayAnimation happen while this series is
        /// built, inside resourceInfo.ControlInstance, so the instance must already exist before
        /// the series runs. DisposeResourceAction comes last because every earlier step uses that
        /// instance.
        /// </summary>
        public virtual AbstractIntervalAction GetCoinGrabEndAnimation(ContainerNode holder, Machines.Slots.Games.Common.ResourceManagement_new.ResourceReference resourceInfo,
            IActionFeatureContext actionFeatureContext, IFeatureBuilderViewInfo featureBuilderViewInfo, CoinsGrabFeatureDto dto, JackpotWin jackpotWin)
        {
            return new SeriesAction(
                new AddChildToHolderAction(holder, resourceInfo.Instance),
                RespinIndicatorComplete(false),
                StickyIconsAnimation(actionFeatureContext, dto, resourceInfo.ControlInstance),
                ShowCashLinkAnimation(dto, jackpotWin),
                GetFlowPayAnimation(jackpotWin, dto, resourceInfo.ControlInstance),
                UpdateTrillionaireWheelAction(),
                HideWinAmountPanel(),
                ShowCoingrabEndPopupAnimation(featureBuilderViewInfo, dto, jackpotWin),
                UpdateJackpotStageProgress(),
                new DisposeResourceAction(resourceInfo));
        }

        /// <summary>
        /// Both steps depend on the same flag: a cash link dispatches its popup event with the
        /// jackpot data, then waits on jackpotWin.WaitAction. Without a cash link the series is
        /// empty.
        /// </summary>
        public AbstractIntervalAction ShowCashLinkAnimation(CoinsGrabFeatureDto dto, JackpotWin jackpotWin)
        {
            return SeriesActionBuilder.CreateActionBuilder()
                .AddActionIf(dto.IsCashLink,
                    new DispatchEventAction(SlotEventDispatcher, new SimpleEventWithId("ShowCashLinkPopupEvent", new JackpotWinData(jackpotWin))))
                .AddActionIf(dto.IsCashLink, jackpotWin.WaitAction)
                .Build();
        }

        /// <summary>
        /// Four branches run in parallel. The end popup sits behind a lambda that reads
        /// jackpotWin.TotalWinAmount when it is invoked. The amount in the RespinFeatureFinish
        /// event is computed now and leaves out the blast win, e.g. a total of 1500 with a blast of
        /// 300 sends 1200.
        /// </summary>
        public AbstractIntervalAction ShowCoingrabEndPopupAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo, CoinsGrabFeatureDto dto,
            JackpotWin jackpotWin)
        {
            return new ParallelInterval(
                new GCFriendlyLazyAction(() => ShowEndPopupAction(jackpotWin.TotalWinAmount, featureBuilderViewInfo, dto)),
                new SeriesAction(
                    new DelayAction(200),
                    new ChangeStateAction("default", () => WinAmountContainer.StateMachine)),
                new RunCommandAction(
                    new DispatchEventCommand(
                        SlotEventDispatcher,
                        new SimpleEventWithId("RespinFeatureFinish", new JackpotWinData(
                            new JackpotWin {TotalWinAmount = jackpotWin.TotalWinAmount - dto.BlastWinAmount}))),
                    true),
                SetLogoBaseGameState("default"));
        }

        /// <summary>
        /// Publishes "TryUpdateState" on the "BRITEVEX.ContributiveBonus" channel, passing the same
        /// waitAction that the series runs next. The end sequence therefore goes on only once that
        /// wait action finishes.
        /// </summary>
        protected AbstractIntervalAction UpdateTrillionaireWheelAction()
        {
            var waitAction = new WaitAction() {Skip = true};
            return SeriesActionBuilder.CreateActionBuilder()
                .AddAction(new FuncIntervalAction(() =>
                {
                    _eventBusPublisher.Publish<WaitActionAndData>("BRITEVEX.ContributiveBonus", "TryUpdateState",
                        new WaitActionAndData(null, waitAction));
                }))
                .AddAction(waitAction)
                .Build();
        }

        /// <summary>
        /// Same publish-then-wait pattern as UpdateTrillionaireWheelAction, with the
        /// "TryUpdateJackpotStagesProgress" topic. It runs after the end popup is set up.
        /// </summary>
        protected AbstractIntervalAction UpdateJackpotStageProgress()
        {
            var waitAction = new WaitAction() { Skip = true };
            return SeriesActionBuilder.CreateActionBuilder()
                .AddAction(new FuncIntervalAction(() =>
                {
                    _eventBusPublisher.Publish<WaitActionAndData>("BRITEVEX.ContributiveBonus", "TryUpdateJackpotStagesProgress",
                        new WaitActionAndData(null, waitAction));
                }))
                .AddAction(waitAction)
                .Build();
        }

        /// <summary>
        /// The total is rounded with Math.Round's default midpoint-to-even rule, so 2.5 gives 2 and
        /// 3.5 gives 4. The dto parameter is unused here and is there for overrides.
        /// </summary>
        protected virtual AbstractIntervalAction ShowEndPopupAction(double totalWinAmount, IFeatureBuilderViewInfo featureBuilderViewInfo, IFeatureModelDto dto = null)
        {
            return new ShowPopupAction("ShowWinCoinGrabPopupEvent", SlotEventDispatcher,
                new ReelsJackpotShowPopupEventInfo(-1, Math.Round(totalWinAmount)));
        }

        protected virtual AbstractIntervalAction SetLogoBaseGameState(string state)
        {
            // The logo's state machine is looked up through a lambda, so LogoBaseGame is read when
            // the action uses it.
            return new ChangeStateAction(state, () => LogoBaseGame.StateMachine);
        }

        /// <summary>
        /// Hook that runs in parallel with the whole payout series in GetFlowPayAnimation; empty in
        /// the base.
        /// </summary>
        protected virtual AbstractIntervalAction ShowWinAmountPanel()
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Hook that runs after the payout and the wheel update and before the end popup; empty in
        /// the base.
        /// </summary>
        protected virtual AbstractIntervalAction HideWinAmountPanel()
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Order: the finish scene switches to "show", then every icon flashes in parallel, then
        /// the frame sound and frame animation play together, then all icons go to "static". Each
        /// per-icon series resets the icon, moves it to its reel position on its own game field,
        /// then shows its frame.
        /// </summary>
        protected virtual AbstractIntervalAction StickyIconsAnimation(IActionFeatureContext actionFeatureContext, CoinsGrabFeatureDto dto, ControlNode finishScene)
        {
            var logoChangeState = new List<ControlNode>(dto.AnimationIcons.Count);
            var flashBuilder = ParallelActionBuilder.CreateActionBuilder(dto.AnimationIcons.Count);

            for (int index = 0; index < dto.AnimationIcons.Count; index++)
            {
                var reelIndex = dto.AnimationIcons[index].ReelIndex;
                var lineIndex = dto.AnimationIcons[index].LineIndex;
                // PositionWins must have an entry for every animated icon's Position. stickyIcon
                // is declared inside the loop, so each lambda captures its own node.
                var stickyIcon = finishScene.FindById<ControlNode>(GetNameByPosition(dto.AnimationIcons[index], dto.PositionWins[dto.AnimationIcons[index].Position]));
                logoChangeState.Add(stickyIcon);
                flashBuilder.Add(new SeriesAction(
                    new ChangeStateAction("default", () => stickyIcon.StateMachine),
                    new ChangePositionOnReelAction(
                        actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(
                            dto.AnimationIcons[index].GameFieldIndex), reelIndex, lineIndex, () =>
                                stickyIcon),
                    new ChangeStateAction("show_frame", () => stickyIcon.StateMachine)));
            }
            // FindRenderTargetById returns the "render" child of the "frame_anim" node.
            var frame = FindRenderTargetById(finishScene, "frame_anim");

            var soundFrame = finishScene.FindById<ControlNode>("sound_frame");
            return new SeriesAction(
                new ChangeStateAction("show", () => finishScene.StateMachine),
                flashBuilder.Build(),
                new ParallelInterval(
                    new PlaySoundViaStatesAction("play", "default", () => soundFrame, false, false, "0"),
                    new WaitAndChangeStateAction("show", "default", frame, true)),
                new ChangeAllItemToStateAction(logoChangeState.ToArray(), ParallelActionBuilder.CreateActionBuilder(), "static"));
        }

        /// <summary>
        /// currentPrizePoolText is a running total shown on top of jackpotWin.WinAmount. For
        /// example, with no jackpot delay, a grand win of 1000 and a blast of 200, the pool starts
        /// at 1200. Icons worth 50 and 30 then raise it to 1250 and 1280, and the text shows
        /// jackpotWin.WinAmount plus each of those in turn.
        /// </summary>
        protected virtual AbstractIntervalAction GetFlowPayAnimation(JackpotWin jackpotWin, CoinsGrabFeatureDto dto, ContainerNode finishScene)
        {
            var seriesBuilder = SeriesActionBuilder.CreateActionBuilder(dto.AnimationIcons.Count);
            var spark = finishScene.BfSearch("spark_anim").BfSearch<ControlNode>("render");
            var allSound = finishScene.GetAllChildByPattern<ControlNode>("sound_lightning_{0}");

            var textBox = WinAmountContainer.BfSearch<TextRendererNode>("numm_fs");
            
            //Запускаем флоу выплаты, в теории возможно что выплаты не будет но нам все равно надо ждать завершения анимаций
            //финиша фичи так как следом может идти выплата по регулярному символу.
            double currentPrizePoolText = 0;

            // The branches are checked in order: a grand jackpot takes precedence over a cash
            // link, and a cash link over a blast. The cash link branch adds nothing to the pool.
            if (!IsJackpotDelayed && dto.GrandJackpotWinAmount > 0)
            {
                var winAmount = dto.GrandJackpotWinAmount + dto.BlastWinAmount;     // выигрышь + бласт
                currentPrizePoolText += winAmount;      //запоминаем, чтобы плюсануть остальных джекпотов.
                        
                seriesBuilder.Add(
                    GrandJackpotWinFlow(dto.GrandJackpotWinAmount, winAmount, textBox));    // показываем попапы, и отыгрываем грейнд и бласт
            }
            else if (dto.IsCashLink)
            {
                seriesBuilder.Add(
                    HideTextRespinCompleted(textBox, TextContainer)
                );
                // The lambda reads jackpotWin.WinAmount only when it is invoked, whereas the blast
                // branch below formats its amount immediately.
                seriesBuilder.Add(
                    new GCFriendlyLazyAction(() => 
                        new ChangeTextAction(jackpotWin.WinAmount.ToCommaSeparatedString(), () => textBox)
                    )
                );
                seriesBuilder.Add(
                    new WaitStateAction("play", new StateMachineSource(() => WinAmountContainer.StateMachine))
                );
            }
            else if (dto.BlastWinAmount > 0)
            {
                // ничего не показываем, просто отыгрываем бласт
                currentPrizePoolText += dto.BlastWinAmount;     // попап переносится на последний джекпот, чтоб показать всю сумму бласта.
                seriesBuilder.Add(
                    HideTextRespinCompleted(textBox, TextContainer)
                );
                seriesBuilder.Add(
                    new ChangeTextAction(dto.BlastWinAmount.ToCommaSeparatedString(), () => textBox)
                );
            }
            else
            {
                seriesBuilder.Add(
                    HideTextRespinCompleted(textBox, TextContainer)
                );
            }
            // Every branch ends by setting the win panel to "show" before any icon pays.
            seriesBuilder.Add(
                new ChangeStateAction("show", () => WinAmountContainer.StateMachine)
            );
            // The base hook returns 0, so delayed jackpots add nothing unless a subclass overrides
            // it.
            currentPrizePoolText += GetDelayedJackpotWinAmount(dto.DelayedJackpotWinAmount);
            seriesBuilder.Add(ShowOtherJackpotPopups(dto, SlotEventDispatcher, textBox, WinAmountContainer, ref currentPrizePoolText));

            //Перебираем все сайтики чтоб сыграть их анимации и выплаты им дергаем
            for (int index = 0; index < dto.AnimationIcons.Count; index++)
            {
                // Next(0, Count) picks an index from 0 to Count - 1, so at least one
                // sound_lightning node must exist whenever there are icons.
                var soundLightning = allSound[Random.Next(0, allSound.Count)];
                double currentPrize = 0;

                var flashBuilder = GetFlashBuilder(finishScene, dto.AnimationIcons[index]);

                ControlNode icon = finishScene.FindById<ControlNode>(GetNameByPosition(dto.AnimationIcons[index], dto.PositionWins[dto.AnimationIcons[index].Position]));
                currentPrizePoolText += dto.PositionWins[dto.AnimationIcons[index].Position].WinAmount;

                // currentPrize is declared inside the loop, so each lazy text action keeps the
                // total reached at its own icon.
                currentPrize = currentPrizePoolText;

                // Switching to "default" before "play" lets a sound node picked again for a later
                // icon enter "play" anew.
                seriesBuilder.Add(new ChangeStateAction("default", () => soundLightning.StateMachine));
                seriesBuilder.Add(new ChangeStateAction("play", () => soundLightning.StateMachine));
                seriesBuilder.Add(new ChangeStateAction("show_lightning", () => icon.StateMachine));
                // For the last icon, or one that opens a popup, the count-up waits for the panel's
                // "play" state. Other icons only switch the panel to "play" and go on.
                bool skipDelay = (index == dto.AnimationIcons.Count - 1)
                    || dto.PositionWins[dto.AnimationIcons[index].Position].NeedShowPopup;

                var iconActionBuilder = SeriesActionBuilder.CreateActionBuilder();
                iconActionBuilder.Add(new DelayAction(200));
                iconActionBuilder.Add(new GCFriendlyLazyAction( () => new ChangeTextAction((jackpotWin.WinAmount + currentPrize).ToCommaSeparatedString(), () => textBox)));
                if (skipDelay)
                {
                    iconActionBuilder.Add(new WaitStateAction("play", new StateMachineSource(() => WinAmountContainer.StateMachine)));
                }
                else
                {
                    iconActionBuilder.Add(new ChangeStateAction("play", () => WinAmountContainer.StateMachine));
                }

                // Здесь мы создаем параллельное собтытие, которое в себе содержит два набора.
                // Первый - набор действий с молнией
                // Второй - набор действий текстом.
                var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
                actionBuilder.Add(flashBuilder.Build());
                actionBuilder.Add(iconActionBuilder.Build());

                // The lightning and count-up run in parallel with the spark animation, and the
                // next icon starts only when all of them end.
                seriesBuilder.Add(
                    new ParallelInterval(
                        actionBuilder.Build(),
                        new WaitAndChangeStateAction("show", "default", spark, true)
                    )
                );

                seriesBuilder.Add(new ChangeStateAction("default", () => icon.StateMachine));
                seriesBuilder.Add(new ChangeStateAction("show", () => WinAmountContainer.StateMachine));

                // A jackpot popup follows the icon's count-up, with the rounded win of that
                // position and its popup index.
                if (!IsJackpotDelayed && dto.PositionWins[dto.AnimationIcons[index].Position].NeedShowPopup)
                {
                    seriesBuilder.Add(new ShowPopupAction("ReelsJackpotShowPopupEvent", SlotEventDispatcher,
                         new ReelsJackpotShowPopupEventInfo(dto.PositionWins[dto.AnimationIcons[index].Position].PopupIndex, Math.Round(dto.PositionWins[dto.AnimationIcons[index].Position].WinAmount))));
                }
            }

            // After the last icon the panel text is cleared.
            seriesBuilder.Add(new ChangeTextAction(string.Empty, () => textBox));
            // The payout series is combined with ShowWinAmountPanel in one parallel builder.
            var routSeriesBuilder = ParallelActionBuilder.CreateActionBuilder();
            routSeriesBuilder.Add(ShowWinAmountPanel());
            routSeriesBuilder.AppendBuilder(seriesBuilder);

            return routSeriesBuilder.Build();
        }

        /// <summary>
        /// The base ignores the icon and uses the same lightning render node for every icon,
        /// resetting it to "default" before showing it.
        /// </summary>
        protected virtual SeriesActionBuilder GetFlashBuilder(ContainerNode finishScene, ReelLinePositionIconInfo dtoAnimationIcon)
        {
            var renderLightning = finishScene.BfSearch("lighting_anim").BfSearch<ControlNode>("render");

            var builder = SeriesActionBuilder.CreateActionBuilder();
            builder.Add(new ChangeStateAction("default", () => renderLightning.StateMachine));
            builder.Add(new WaitAndChangeStateAction("show", "default", renderLightning, true));

            return (SeriesActionBuilder)builder;
        }

        private ControlNode FindRenderTargetById(AbstractNode scene, string id)
        {
            return scene.BfSearch(id).FindById<ControlNode>("render");
        }

        /// <summary>
        /// Only the false case does anything: it clears the explosion text, resets the explosion
        /// and sets the respin text container to "rs_finish". Every call in this class passes
        /// false.
        /// </summary>
        protected virtual AbstractIntervalAction RespinIndicatorComplete(bool wasCompleted = false)
        {
            if (!wasCompleted)
            {
                return new SeriesAction(
                 new ChangeTextAction(String.Empty, () => TextBox, true),
                 new ChangeStateAction("default", () => Explosion.StateMachine),
                 new ChangeStateAction("rs_finish", () => TextContainer.StateMachine));

            }
            else
            {
                return new EmptyIntervalAction();
            }
        }

        protected virtual double GetDelayedJackpotWinAmount(double delayedJackpotWinAmount)
        {
            return 0;
        }

        /// <summary>
        /// Clears the win text and returns the respin text container to "default"; each payout
        /// branch in GetFlowPayAnimation uses it.
        /// </summary>
        protected virtual AbstractIntervalAction HideTextRespinCompleted(AbstractNode winAmountText, ControlNode textContainer)
        {
            return new SeriesAction(
                new ChangeTextAction(string.Empty, () => winAmountText),
                new ChangeStateAction("default", () => textContainer.StateMachine)
            );
        }

        /// <summary>
        /// Shows the grand jackpot popup with popup index 0 and the rounded grand win. It then
        /// clears the text, and writes the grand-plus-blast total while waiting for the win panel's
        /// "play" state.
        /// </summary>
        protected AbstractIntervalAction GrandJackpotWinFlow(double winAmount, double totalWinAmount,
            AbstractNode winAmountText)
        {
            var seriesBuilder = SeriesActionBuilder.CreateActionBuilder(3);
            seriesBuilder.Add(new ShowPopupAction("ShowGrandJackpotPopupEvent", SlotEventDispatcher,
                new ReelsJackpotShowPopupEventInfo(0, Math.Round(winAmount))));
            seriesBuilder.Add(HideTextRespinCompleted(winAmountText, TextContainer));
            seriesBuilder.Add(new ParallelInterval(
                new ChangeTextAction(totalWinAmount.ToCommaSeparatedString(), () => winAmountText),
                new WaitStateAction("play", new StateMachineSource(() => WinAmountContainer.StateMachine))));
            return seriesBuilder.Build();
        }
    }
}
