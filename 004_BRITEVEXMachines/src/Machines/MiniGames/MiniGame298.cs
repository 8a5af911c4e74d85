/*
 * Runs a pick bonus with four wizzard counters. Each server pick is mapped by FixSelectedValue to
 * a wizzard index (1–4 become 0–3) or kept as a negative spider value. UpdateWizzardCollection
 * then advances that wizzard's step and records the picked button, or for a spider grows the
 * shared text scale by 10%. GetCustomRoundMessage turns the updated state into round messages and
 * adds a shine message for wizzards at step 2. Once the game is closed, ConvertResponceToMessage
 * appends the win-animation states, and CreateRestoreMessages replays saved picks through the same
 * counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame298 : MiniGameBase
    {
        /// <summary>
        /// Step count at which a wizzard shines; on restore it is also the count of equal icons
        /// that marks a pick "shine" instead of "win".
        /// </summary>
        private const int ShineConstant = 2;
        private const int WinStep = 3;
        /// <summary>
        /// Spider icon value; FixSelectedValue keeps it at -1, so it never indexes the wizzard
        /// lists.
        /// </summary>
        private const int SpiderId = -1;
        private const float FinalScale = 1.25f;

        private const string WizzardIndexKey = "WizzardIndex";
        private const string WizzardStepKey = "WizzardStep";
        private const string WizzardShineKey = "ShineWizzard";
        private const string WizzardStatesKey = "WizzardState";
        private const string ButtonShineKey = "ShineBtns";
        private const string TextScaleKey = "TextScale";
        private const string InstructionStateKey = "InstructionState";
        private const string SoundStateKey = "SoundState";

        private const string WinTemplate = "win_{0}";
        private const string SpiderWinTemplate = "win_{0}_dim";
        private const string StepTemplate = "step_{0}";

        private const string ShineState = "shine";
        private const string FinalWinState = "win";
        private const string AmuletSelectedState = "amulet";
        private const string HarpState = "harp";
        private const string StartState = "start";
        private const string DefaultState = "default";
        private const string IncreaseTextActionKey = "IncreaseTextAction";
        private const string WizzardTextKey = "x2_{0}";
        private const string TotalWinTextKey = "totalwin_text";
        /// <summary>
        /// Step counts and picked buttons per wizzard, keyed 0–3; both are filled in
        /// InitializeStartMessage.
        /// </summary>
        private readonly List<int> _wizzardSteps = new List<int>();
        private readonly Dictionary<int, List<int>> _shineButtons = new Dictionary<int, List<int>>();
        /// <summary>
        /// Shared text scale, multiplied by 1.1 on each spider pick, so two spiders give 1.21.
        /// </summary>
        private float _textScale = 1f;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {

            // Creates the four wizzard slots; Dictionary.Add throws on a repeated key, so this
            // must run only once per instance.
            for (int i = 0; i < 4; i++)
            {
                _wizzardSteps.Add(0);
                _shineButtons.Add(i, new List<int>());
            }

            base.InitializeStartMessage(initMessage, bonusMessage);

            initMessage.AllValues = bonusMessage.values.Cast<object>();
            initMessage.SetValue(InstructionStateKey, StartState);
            SetTextScale(initMessage, _textScale);
            initMessage.Picks = 13;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var initMessage = new RoundMessage();
            var restoreResultsMessage =
                new RoundMessage(MessageResult.StartGame);
            InitializeStartMessage(initMessage, bonusMessage);
            // With no saved choices there is nothing to replay, and the fresh init message is
            // returned with a count of 0.
            var restoreChoises = bonusMessage.GetAdditionalValues("RESTORE_CHOISES");
            if (restoreChoises == null)
            {
                return new NextRoundMessage(0, initMessage);
            }

            initMessage.SetValue(InstructionStateKey, DefaultState);
            var restoreIcons = bonusMessage.GetAdditionalValues("RESTORE_ICONS");
            var newStates = new List<string>();

            for (var i = 0; i < restoreChoises.Count; i++)
            {
                // Assumes RESTORE_ICONS has at least as many entries as RESTORE_CHOISES, since
                // both are read by the same index.
                var currentItem = restoreIcons[i];

                // Counts raw values over the whole icon list, not only earlier picks; icons [2, 2,
                // -1] give "shine", "shine", "win".
                var pickAmount = restoreIcons.Count(x => x == currentItem);
                newStates.Add(pickAmount == ShineConstant && currentItem != SpiderId ? ShineState : FinalWinState);
                // Replays each saved pick so the counters match the interrupted game before the
                // wizzard states below are built.
                UpdateWizzardCollection(FixSelectedValue(restoreIcons[i]), restoreChoises[i]);
            }

            restoreResultsMessage.SelectionArgs = new SelectionEventArgs(restoreChoises, -1);
            restoreResultsMessage.SetValue(WizzardIndexKey, restoreIcons.Select(FixSelectedValue).ToList());
            // A wizzard left at step 2 restores as "shine"; any other count n becomes "step_n",
            // e.g. "step_1".
            var newWizzardStates = _wizzardSteps.Select(x => x == ShineConstant
                    ? ShineState
                    : string.Format(StepTemplate, x))
                    .ToList();
            restoreResultsMessage.SetValue(WizzardStatesKey, newWizzardStates);
            // Any non-spider icon among the restored picks selects the harp sound; all-spider or
            // empty lists keep the default.
            restoreResultsMessage.SetValue(SoundStateKey, restoreIcons.Any(p => p != SpiderId) ? HarpState : DefaultState);
            restoreResultsMessage.States = newStates;
            RestoreMessages.Add(restoreResultsMessage);
            return new NextRoundMessage(1, initMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(
            CommonResponse response,
            int localSelection)
        {
            // levelAmount carries the 1-based wizzard, e.g. 3 becomes index 2; spider values stay
            // negative.
            int wizzardIndex = FixSelectedValue((int)response.levelAmount);
            int selectionIndex = response.userSelection;
            foreach (var roundMessage in GetCustomRoundMessage(wizzardIndex, selectionIndex, response.values))
            {
                yield return roundMessage;
            }

            // GameState is read only after the custom messages have been enumerated, so it
            // reflects the pick just handled.
            if (GameState != BonusState.Closed)
            {
                yield break;
            }

            // Icons [1, -1] produce states "win_0" and "win_-1_dim".
            yield return GetLastMessage(response.icons);
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            IRoundMessage message = base.GetFinishMessage(response);

            // IndexOf returns -1 when no wizzard reached step 3.
            int index = _wizzardSteps.IndexOf(WinStep);
            message.SetValue(WizzardIndexKey, index);
            return message;
        }



        private IEnumerable<IRoundMessage> GetCustomRoundMessage(int wizzardIndex, int selectionIndex, IEnumerable<int> values)
        {
            var initMessage = new RoundMessage()
            {
                SelectionArgs = GetSelectionArgs(selectionIndex)
            };

            // This is an iterator, so the counters change only when enumeration starts, and
            // enumerating the result twice counts the pick twice; the update runs first so the
            // step sent below includes this pick.
            UpdateWizzardCollection(wizzardIndex, selectionIndex);
            if (wizzardIndex >= 0)
            {
                initMessage.SetValue(WizzardIndexKey, wizzardIndex);
                initMessage.SetValue(WizzardStepKey, _wizzardSteps[wizzardIndex]);

                // "amulet" while picks remain, "win" on the pick that closes the game.
                initMessage.SetValue(SoundStateKey, GameState != BonusState.Closed ? AmuletSelectedState : FinalWinState);
                initMessage.DynamicActions.Add(IncreaseTextActionKey, GetTextScaleAction(wizzardIndex));
            }
            else
            {
                // A spider pick sends the reel values and the text scale, already raised by
                // UpdateWizzardCollection.
                initMessage.Result = MessageResult.ReelPositionUpdated;
                initMessage.AllValues = values.Cast<object>();
                SetTextScale(initMessage, _textScale);
            }
            yield return initMessage;

            // Gathers every wizzard at exactly step 2, so the shine message is repeated on each
            // later pick until that wizzard moves to step 3.
            var shineList = new List<int>();
            for (int i = 0; i < _wizzardSteps.Count; i++)
            {
                if (_wizzardSteps[i] == ShineConstant)
                {
                    shineList.Add(i);
                }
            }

            if (shineList.Any())
            {
                var shineWizzardMessage = new RoundMessage(MessageResult.SubmitCompleted);
                var shineButtonsMessage = new List<int>();

                foreach (var wizzard in shineList)
                {
                    // Buttons of all shining wizzards are sent as one flat list.
                    shineButtonsMessage.AddRange(_shineButtons[wizzard]);
                }

                shineWizzardMessage.SetValue(WizzardShineKey, shineList);
                shineWizzardMessage.SetValue(ButtonShineKey, shineButtonsMessage);
                yield return shineWizzardMessage;
            }
        }



        private AbstractIntervalAction GetTextScaleAction(int wizzardIndex)
        {
            // The total-win text grows only on the closing pick; otherwise a no-op action is
            // returned.
            if (GameState != BonusState.Closed)
            {
                return new EmptyAction();
            }

            TextSceneObject text =
                MiniGameEngine.CurrentRound.Scene
                              .FindById<SceneObject>(String.Format(WizzardTextKey, wizzardIndex))
                              .FindById<TextSceneObject>(TotalWinTextKey);
            // With a scale of 1.21 the text animates to 1.5125.
            var finalScale = FinalScale * _textScale;

            // Interpolates from the current scale to the final one with duration parameter 500,
            // writing the text model's scale on each step.
            return new InterpolateAction<Vector2D>()
                .WithParameters(
                    500f,
                    new Vector2D(_textScale, _textScale),
                    new Vector2D(finalScale, finalScale),
                    (v1, v2, amount) => text.Model.Scale = Vector2D.LinearInterpolation(v1, v2, amount));
        }

        /// <summary>
        /// Shared by live picks and restore replay; a negative index never touches the lists.
        /// </summary>
        private void UpdateWizzardCollection(int wizzardIndex, int selectionIndex)
        {
            if (wizzardIndex >= 0)
            {
                _shineButtons[wizzardIndex].Add(selectionIndex);
                _wizzardSteps[wizzardIndex] += 1;
            }
            else
            {
                _textScale *= 1.1f;
            }
        }

        private IRoundMessage GetLastMessage(IEnumerable<int> values)
        {
            var item = new RoundMessage(MessageResult.StartWinAnimation)
            {
                States = values.Select(
                    x => string.Format(
                        x == SpiderId ? SpiderWinTemplate : WinTemplate,
                        FixSelectedValue(x).ToString("D", new CultureInfo("en-US"))))
            };

            return item;
        }


        private void SetTextScale(IRoundMessage message, float scale)
        {
            // The same scalar is used for both axes so the text scales uniformly.
            message.SetValue(TextScaleKey, new Vector2D(scale, scale));
        }

        private static int FixSelectedValue(int value)
        {
            // 1 maps to 0 and 4 to 3, while 0 and -1 pass through unchanged.
            return value <= 0 ? value : value - 1;
        }
    }
}
