/*
 * Builds the animation actions for the cash slot respin feature. FillAnimationSets maps set names
 * to factory functions, and each function casts the feature's view DTO to
 * CashSlotRespinFeatureModelDto. It then composes text, state-machine, sound and popup actions on
 * nodes cached in OnInitialize. The respin count is written to TextBox inside Explosion, while
 * TextContainer switches between "rs_one", "rs_many", "rs_finish" and "default".
 * RespinIndicatorChangeText is shared by the intro, each-spin and per-reel sets. OnInitialize must
 * run before any set is built, since the functions read the cached nodes, dispatcher and Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins
{
    internal class CashSlotRespinFeatureActionSource : FeatureActionSourceBase
    {
        protected ControlNode TextContainer;
        protected AbstractNode TextBox;
        protected ControlNode Explosion;
        protected ISlotEventDispatcher SlotEventDispatcher;

        /// <summary>
        /// Sound nodes matched by the "emotion_cg_{0}" pattern; EachSpinSetFunc picks one of them
        /// at random.
        /// </summary>
        protected IList<AbstractNode> EmotionCoinsGrabSounds;

        private Random _random;
        /// <summary>
        /// The "UpdateCounterSpin" keys are that prefix plus a reel index from 0 to 4.
        /// CashSlotUpdateCounterFeatureComponent uses the same format when a reel stops, so only
        /// reels 0 to 4 have an entry.
        /// </summary>
        protected override Dictionary<string,
            Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary
                <string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"IntroSetAfterScatterMiniGame", IntroSetAfterScatterMiniGameFunc},
                {"Recovery Set", RecoverySetFunc},
                {"EachSpin", EachSpinSetFunc},
                {"End Set", EndSetFunc},
                {String.Format("{0}{1}", "UpdateCounterSpin", 0), UpdateCounterSpinSetFunc0},
                {String.Format("{0}{1}", "UpdateCounterSpin", 1), UpdateCounterSpinSetFunc1},
                {String.Format("{0}{1}", "UpdateCounterSpin", 2), UpdateCounterSpinSetFunc2},
                {String.Format("{0}{1}", "UpdateCounterSpin", 3), UpdateCounterSpinSetFunc3},
                {String.Format("{0}{1}", "UpdateCounterSpin", 4), UpdateCounterSpinSetFunc4}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            ContainerNode rootParentNode = featureInitializeContext.RootScene;

            TextContainer = rootParentNode.BfSearch<ControlNode>("respin");
            Explosion = rootParentNode.BfSearch<ControlNode>("explosion");
            // TextBox is searched inside Explosion rather than from the root, so Explosion must be
            // resolved first.
            TextBox =
                Explosion.BfSearch<AbstractNode>("numm_fs");
            InitEmotionSounds(featureInitializeContext);
            _random = featureInitializeContext.Random;
            SlotEventDispatcher = featureInitializeContext.EventDispatcher;
        }

        protected virtual void InitEmotionSounds(IFeatureInitializeContext featureInitializeContext)
        {
            var emotions = featureInitializeContext.SoundScene.BfSearch<ContainerNode>("emotion_coins_grab");
            EmotionCoinsGrabSounds = emotions.GetAllChildByPattern<AbstractNode>("emotion_cg_{0}");
        }

        private AbstractIntervalAction IntroSetAfterScatterMiniGameFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            CashSlotRespinFeatureModelDto model = (CashSlotRespinFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            // Passes isStart and allReelStoped as true, so on the intro the explosion always goes
            // straight to "show".
            return RespinIndicatorChangeText(true, model.RespinCount, true);
        }

        /// <summary>
        /// Restores the indicator without popups, sounds or the "salute" transition. It sets the
        /// text and the explosion's "show" state, then "rs_one" for exactly one respin and
        /// "rs_many" for any other count, zero included.
        /// </summary>
        protected virtual AbstractIntervalAction RecoverySetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            var model = (CashSlotRespinFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            IActionBuilder builder = SeriesActionBuilder.CreateActionBuilder();

            builder.Add(new ChangeTextAction(model.RespinCount.ToString(), () => TextBox));
            builder.Add(new ChangeStateAction("show", () => Explosion.StateMachine, false));
            if (model.RespinCount != 1)
            {
                builder.Add(new ChangeStateAction("rs_many",
                    () => TextContainer.StateMachine, false));
            }
            else
            {
                builder.Add(new ChangeStateAction("rs_one",
                    () => TextContainer.StateMachine, false));
            }

            return builder.Build();
        }

        protected AbstractIntervalAction EachSpinSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            var model = (CashSlotRespinFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            IActionBuilder builder = SeriesActionBuilder.CreateActionBuilder();

            // On the first respin the welcome popup runs first, then the indicator with
            // allReelStoped true. Later spins pass false, which lets a count of 3 take the
            // "salute" path.
            if (model.IsStart)
            {
                builder.Add(GetWelcomeCoinGrabPopup(featureBuilderViewInfo.CurrentFeatureViewDto));
                builder.Add(RespinIndicatorChangeText(model.IsStart, model.RespinCount, true));
            }
            else
            {
                builder.Add(RespinIndicatorChangeText(model.IsStart, model.RespinCount, false));
            }

            // The sound is added only when the data builder flagged this spin and at least one
            // emotion node was found.
            if (model.IsPlayRandomSound && EmotionCoinsGrabSounds != null && EmotionCoinsGrabSounds.Count > 0)
            {
                // Random.Next excludes its upper bound, so any node can be picked; First needs the
                // chosen node to contain a SoundPlayerNode.
                var node = EmotionCoinsGrabSounds[_random.Next(0, EmotionCoinsGrabSounds.Count)].FindByType<SoundPlayerNode>().First();
                builder.Add(new PlaySoundOnceAction(()=>node, true, true));
            }

            return builder.Build();
        }

        /// <summary>
        /// Virtual so a subclass can attach event info to the popup; here the event is sent with no
        /// extra data.
        /// </summary>
        protected virtual AbstractIntervalAction GetWelcomeCoinGrabPopup(IFeatureViewDto currentFeatureViewDto)
        {
            return new ShowPopupAction("ShowWelcomeCoinGrabPopupEvent", SlotEventDispatcher);
        }

        protected virtual AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            // Clears the counter, resets the explosion and shows "rs_finish". Then the lose popup
            // runs in parallel with a 200-unit wait, after which TextContainer returns to
            // "default".
            return new SeriesAction(new ChangeTextAction(string.Empty, () => TextBox),
                new ChangeStateAction("default", () => Explosion.StateMachine, false),
                new ChangeStateAction("rs_finish", () => TextContainer.StateMachine, false),
                new ParallelInterval(
                    new ShowPopupAction("ShowLoseCoinGrabPopupEvent", SlotEventDispatcher,
                        new ReelsJackpotShowPopupEventInfo(-1, 0)), new SeriesAction(new EmptyIntervalAction(200),
                            new ChangeStateAction("default",
                                () => TextContainer.StateMachine, false))));
        }

        protected AbstractIntervalAction UpdateCounterSpinSetFunc0(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return UpdateCounterByReel(featureBuilderViewInfo, 0);
        }

        protected AbstractIntervalAction UpdateCounterSpinSetFunc1(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return UpdateCounterByReel(featureBuilderViewInfo, 1);
        }

        protected AbstractIntervalAction UpdateCounterSpinSetFunc2(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return UpdateCounterByReel(featureBuilderViewInfo, 2);
        }

        protected AbstractIntervalAction UpdateCounterSpinSetFunc3(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return UpdateCounterByReel(featureBuilderViewInfo, 3);
        }

        protected AbstractIntervalAction UpdateCounterSpinSetFunc4(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return UpdateCounterByReel(featureBuilderViewInfo, 4);
        }

        /// <summary>
        /// Runs when a reel stops and returns the indicator update only if this reel is listed in
        /// IndexReelForUpdateCounter. For example, the list [1, 3] updates on reels 1 and 3. Other
        /// reels get a zero-length EmptyIntervalAction, so a valid action is always returned.
        /// </summary>
        protected virtual AbstractIntervalAction UpdateCounterByReel(IFeatureBuilderViewInfo featureBuilderViewInfo,
            int indexReel)
        {
            CashSlotRespinFeatureModelDto model = (CashSlotRespinFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            if (model.IndexReelForUpdateCounter.IndexOf(indexReel) != -1)
            {
                return RespinIndicatorChangeText(model.IsStart, model.RespinCount, false);
            }
            else
            {
                return new EmptyIntervalAction(0);
            }
        }

        protected virtual AbstractIntervalAction RespinIndicatorChangeText(bool isStart, int respinCount,
            bool allReelStoped)
        {
            AbstractIntervalAction textAction = new ChangeTextAction(respinCount.ToString(), () => TextBox);
            // "salute" is used only when isStart and allReelStoped are both false and respinCount
            // is 3. For example, (false, 3, false) waits on "salute" and then goes to "show",
            // while (false, 2, false) or (true, 3, true) go straight to "show".
            AbstractIntervalAction explosionAction =
                isStart || allReelStoped || respinCount != 3
                    ? (AbstractIntervalAction) new ChangeStateAction("show",
                        () => Explosion.StateMachine, false)
                    : new WaitAndChangeStateAction("salute", "show", Explosion, true);

            SeriesAction respinAnimation = new SeriesAction(textAction, explosionAction);

            // Runs in parallel with the text-and-explosion series, so the stack state changes at
            // once; a count of 1 gives "rs_one" and any other count gives "rs_many".
            ChangeStateAction respinStackAction =
                new ChangeStateAction(respinCount == 1 ? "rs_one" : "rs_many", () => TextContainer.StateMachine, false);

            return new ParallelInterval(respinAnimation, respinStackAction);
        }
    }
}
