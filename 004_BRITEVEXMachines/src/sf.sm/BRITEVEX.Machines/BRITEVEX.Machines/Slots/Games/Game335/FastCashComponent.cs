/*
 * Shows cash values on this game's fast-cash symbols and builds their win animation.
 * FastCashCommon holds the symbol ids, name patterns and search helpers shared with the icon
 * model. At initialization FastCashComponent writes a random multiplier times the bet onto each
 * reel's fast-cash icons. When the state machine enters its stop state with a fast-cash symbol in
 * view, single-icon win lines overwrite those values with their win amounts.
 * GetFastCashAnimationLinesData, GetFastCashAnimatinonAction and the two static builders turn
 * line-zero wins into a highlighted line, icon animation and sound that play side by side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine;
using NewMinigameEngine.Helpers;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreScatterBucksReelInfos = BRITEVEX.GameNRE.Model.NreScatterBucksReelInfos;
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using BRITEVEX.Shared.Json.Parsers;
using ReelsEngine.Components;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
    public class FastCashCommon
    {
        public const int FastCashIconId = 0;
        /// <summary>
        /// Both ids count as fast-cash symbols; FastCashIconIds lists them for the search helpers
        /// and the icon model.
        /// </summary>
        public const int FastCashOnScatterId = 13;

        public static readonly int[] FastCashIconIds = new[] { FastCashIconId, FastCashOnScatterId };
        public const int ReelCount = 5;

        /// <summary>
        /// Formatted with a reel index to find per-reel icon objects; reel 2 gives bonus_2 and
        /// bonus_anim_2.
        /// </summary>
        public const string BonusStaticPattern = "bonus_{0}";
        public const string BonusAnimPattern = "bonus_anim_{0}";

        /// <summary>
        /// True if any position on any reel holds one of the given ids. The break leaves only the
        /// inner loop, so the outer loop keeps scanning, but the result stays true. Empty reels
        /// give false.
        /// </summary>
        public static bool DoReelsContainSymbolWithIndex(List<List<int>> reels, int[] symbolsArr)
        {
            bool match = false;
            for (int i = 0, length = reels.Count; i < length; ++i)
            {
                List<int> reel = reels[i];
                for (int j = 0, lengthl = reel.Count; j < lengthl; ++j)
                {
                    int iconIndex = reel[j];
                    if (DoArrayContainsSymbolWithIndex(symbolsArr, iconIndex))
                    {
                        match = true;
                        break;
                    }
                }
            }
            return match;
        }

        /// <summary>
        /// Linear search; an empty array gives false.
        /// </summary>
        public static bool DoArrayContainsSymbolWithIndex(int[] symbolsArr, int iconIndex)
        {
            for (int i = 0, length = symbolsArr.Length; i < length; ++i)
            {
                if (symbolsArr[i] == iconIndex)
                    return true;
            }
            return false;
        }
    }

    public class FastCashComponent : SlotComponentBase
    {
        /// <summary>
        /// Gives each reel's fast-cash icons a value before any spin result arrives.
        /// </summary>
        protected override void OnInitialize()
        {
            Random rand = new Random();
            NreScatterBucksReelInfos[] allReelInfos = StartGameResponse.AsNre().scatterBucksFeatureData.scatterBucksReelInfos;
            // Sized to half of all entries, and only entries for icon id 0 are copied into it. At
            // least Params.SlotColumns of them must exist, because the next loop reads one per
            // column.
            NreScatterBucksReelInfos[] reelInfos = new NreScatterBucksReelInfos[allReelInfos.Length / 2];
            int visibleCount = 0;
            for (int i = 0; i < allReelInfos.Length; i++)
            {
                if (allReelInfos[i].iconId == FastCashCommon.FastCashIconId)
                {
                    reelInfos[visibleCount] = allReelInfos[i];
                    visibleCount++;
                }
            }
            double bet = StartGameResponse.Bet.BetValue;
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                // Next with the length minus one picks an index from zero up to the length minus
                // two; five multipliers give index 0 to 3. A multiplier of 2 with a bet of 100
                // gives 200.
                int rndValueIndex = rand.Next(reelInfos[i].multipliers.Length - 1);
                double reelValue = (double)reelInfos[i].multipliers[rndValueIndex];
                double winValue = reelValue * bet;
                // Both the static and the animated objects are written, so the value stays the
                // same when the icon switches to its animation.
                SetIconText(i, FastCashCommon.FastCashIconId, winValue, false);
                SetIconText(i, FastCashCommon.FastCashIconId, winValue, true);
            }
        }

        protected override void OnStart()
        {
            StateMachine.Stop.ParamedEntering += StopOnParamedEntering;
        }

        protected override void OnStop()
        {
            StateMachine.Stop.ParamedEntering -= StopOnParamedEntering;
        }

        private void StopOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // A cheap check on the visible reels before scanning win lines; ids 0 and 13 both
            // count.
            if (FastCashCommon.DoReelsContainSymbolWithIndex(current.ViewReels, FastCashCommon.FastCashIconIds))
            {
                List<Line> listWithFastCashIcons = GetListWithFastCashIcons(current.WinLines);
                SetFastCashIconsWithValues(listWithFastCashIcons);
            }
        }

        private void SetFastCashIconsWithValues(List<Line> fastCashWinLines)
        {
            foreach (Line line in fastCashWinLines)
            {
                // The modulo turns the first icon position into a reel index; position 7 with 5
                // columns is reel 2.
                int currentIconNum = line.IconsIndexes[0];
                int currentReelNum = currentIconNum % Params.SlotColumns;
                // Writes to icon id 0 even for a 13 symbol; when the icon model is configured with
                // both ids, they map to the same per-reel object.
                SetIconText(currentReelNum, FastCashCommon.FastCashIconId, line.WinAmount, false);
                SetIconText(currentReelNum, FastCashCommon.FastCashIconId, line.WinAmount, true);
            }
        }
        private void SetIconText(int reelNum, int iconIndex, double value, bool animated)
        {
            SceneObject iconObject = GameEnvironment.IconModel.Icon(reelNum, iconIndex, animated);
            String winAmount = value.ToShortenedString(4, "#,0");
            // A missing icon object is skipped and keeps its old text.
            if (iconObject != null)
                iconObject.ChangeText(winAmount);
        }

        /// <summary>
        /// Keeps only lines with exactly one icon, the form treated here as a fast-cash win.
        /// </summary>
        private List<Line> GetListWithFastCashIcons(List<Line> winLines)
        {
            List<Line> fastCashWinLines = new List<Line>();
            foreach (Line winLine in winLines)
            {
                if (winLine.IconsIndexes.Count == 1)
                    fastCashWinLines.Add(winLine);
            }

            return fastCashWinLines;
        }

        /// <summary>
        /// Always returns data with exactly one item, possibly empty, which
        /// GetFastCashLineSoundActionList relies on when it reads index 0.
        /// </summary>
        public AnimationLinesData GetFastCashAnimationLinesData(List<Line> winLines, List<List<int>> viewReels)
        {
            AnimationLinesData data = new AnimationLinesData();

            AnimationLinesDataItem bonusDataItem = new AnimationLinesDataItem();
            IEnumerable<Line> zeroLineWin = winLines.Where(line => line.LineIndex == 0);
            foreach (Line zeroLine in zeroLineWin)
            {
                // Converts a position to reel and row; with 5 reels, position 12 is reel 2, row 2.
                int reel = zeroLine.IconsIndexes[0] % viewReels.Count;
                int line = zeroLine.IconsIndexes[0] / viewReels.Count;
                int iconIndex = viewReels[reel][line];
                // Only line-zero wins whose symbol is a fast-cash id are highlighted in yellow;
                // other line-zero wins are skipped.
                if (FastCashCommon.DoArrayContainsSymbolWithIndex(FastCashCommon.FastCashIconIds, iconIndex))
                {
                    bonusDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, GameEnvironment.LineModel.GetSymbolBoundLine(zeroLine.IconsIndexes[0]).Line));
                    bonusDataItem.IconsBatch.Add(new IconIndex(reel, line, iconIndex, true));
                }
            }
            data.Add(bonusDataItem);
            return data;
        }

        /// <summary>
        /// Runs the icon and line animation sequence alongside the sound sequence, using the blink
        /// duration and iteration count from the spin config.
        /// </summary>
        public AbstractIntervalAction GetFastCashAnimatinonAction(AnimationLinesData fastCashData,
            List<List<int>> viewReels, ReelsEngine.BaseGame.Config.ISpinConfig config)
        {
            AbstractIntervalAction animationActions = StartFastCashLineAnimations(GameEnvironment.ReelEngine,
                GameEnvironment.LineRenderObject, fastCashData, "", config.BlinkDuration, config.BlinkIterations);
            AbstractIntervalAction soundActions = GetFastCashLineSoundActionList(GameEnvironment.ReelEngine,
                GameEnvironment.LineRenderObject, fastCashData, config.BlinkDuration, config.BlinkIterations);
            ParallelAction actionList = new ParallelAction(animationActions, soundActions);
            return actionList;
        }

        /// <summary>
        /// For each item, the sequence starts the repeated animation on each animated icon, blinks
        /// the lines, then stops the icons and clears the lines. With no items it returns an
        /// EmptyAction.
        /// </summary>
        public static AbstractIntervalAction StartFastCashLineAnimations(ReelEngine engine, IReelsLinesObject renderer, 
            AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations)
        {
            List<AbstractIntervalAction> actionList = new List<AbstractIntervalAction>();

            float maxWinAnimDuration = 0;
            // Built once and reused for every item.
            AbstractIntervalAction blinkAction = ReelsEngine.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations); //To get win animation duration

            foreach (AnimationLinesDataItem item in animationData)
            {
                foreach (IconIndex iconIndex in item.IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        // Looks up the icon on reel 0 by drawable index only to read the duration
                        // of the named action, keeping the largest duration found so far.
                        SceneObject icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                        AbstractIntervalAction winIconAnimationAction;
                        if (icon != null && icon.Actions.TryGetValue(animation, out winIconAnimationAction))
                        {
                            if (winIconAnimationAction.Duration > maxWinAnimDuration)
                            {
                                maxWinAnimDuration = winIconAnimationAction.Duration;
                            }
                        }
                        actionList.Add(ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated")));
                    }
                }
                // If an icon action had a duration, the blink is limited to that time; otherwise
                // it runs for its own length.
                actionList.Add(maxWinAnimDuration > 0 ? new TimedAction(blinkAction, maxWinAnimDuration) : blinkAction);

                foreach (IconIndex iconIndex in item.IconsBatch)
                {
                    // Stops every icon in the batch, including ones skipped above because they
                    // were not animated.
                    actionList.Add(ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated"));
                }
                actionList.Add(ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(renderer));
            }
            if (actionList.Count > 0)
                return new SequenceAction(actionList);
            return new EmptyAction();
        }

        /// <summary>
        /// Plays the first icon's sound only when the first item has both a line and an icon, then
        /// waits the fixed delay and stops the sound; otherwise it returns an EmptyAction. Needs at
        /// least one item, which GetFastCashAnimationLinesData supplies.
        /// </summary>
        public static AbstractIntervalAction GetFastCashLineSoundActionList(ReelEngine engine, IReelsLinesObject renderer,
            AnimationLinesData animationData, float blinkDuration, int blinkIterations)
        {
            List<AbstractIntervalAction> actionList = new List<AbstractIntervalAction>();
            if (animationData[0].LinesBatch.Count > 0)
            {
                AbstractIntervalAction blinkAction = ReelsEngine.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations); //To get win animation duration
                float winSoundDuration = blinkAction.Duration;

                if (animationData[0].IconsBatch.Count > 0)
                {
                    int iconIndex = animationData[0].IconsBatch[0].DrawableIndex;
                    BaseSoundSceneObject iconSound = engine.IconModel.GetIconSound(iconIndex);
                    actionList.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Play(iconSound));
                    actionList.Add(ReelsEngine.BaseGame.ActionPlans.Delay(2800f));
                    actionList.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(iconSound));
                }   
            }
            if (actionList.Count > 0)
                return new SequenceAction(actionList);
            return new EmptyAction();
        }
    }
}
