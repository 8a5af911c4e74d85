/*
 * Plays the free-spin pin sequence: each special symbol on the stopped reels sends a flying marker
 * to a paw holder, then on to the coins, multiplier or free-spins target, where the value is
 * applied. Spin data comes from the response's specific game parameters, deserialized into the
 * private Pin and SpecificGameParameters shapes. BuildBannerAnimaion builds one lazy step per pin.
 * When a pin lands on the last holder, the season banner video, a "+5" popup and five extra free
 * spins follow. Start and stop free-spin events set up and reset the banner and holders between
 * rounds.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.JSON;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.Components;
using SYDENOR.Common.UI.Infra.Commands;
using SYDENOR.Common.UI.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Common;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
    /// <summary>
    /// Shares _fly, the season fields and the holder states across all pin steps, so only one pin
    /// sequence should run at a time.
    /// </summary>
    internal class WildLuckBannerAnimationComponent : SlotComponentBase
    {
        private readonly WildLuckFreespinBottomPanelComponent _bottomPanel;
        private SceneObject _banner;
        private SceneObject _winTarget;
        private SceneObject _multiplierTarget;
        private SceneObject _freeSpinTarget;
        private SceneObject _fly;
        private List<TextSceneObject> _flyTexts;
        /// <summary>
        /// Its enter duration sets how long the marker takes to reach a paw holder.
        /// </summary>
        private AbstractState _footyState;
        private JsonDeserializer _deserializer;
        /// <summary>
        /// Read from holder 0's "hide" state only, and used as the wait after every holder hides.
        /// </summary>
        private float _pinHideDuration;

        private class Pin
        {
            [JSONValue(Name = "type")]
            public int type;

            [JSONValue(Name = "value")]
            public double value;

            [JSONValue(Name = "totalValue")]
            public double totalValue;

            [JSONValue(Name = "isDropLastIcon")]
            public bool isDropLastIcon;

            [JSONValue(Name = "season")]
            public int season;

            [JSONValue(Name = "prevSeason")]
            public int prevSeason;
        }

        /// <summary>
        /// Filled only by _deserializer in BuildBannerAnimaion; OnStartFreeSpins reads the same
        /// keys from the raw dictionary.
        /// </summary>
        private class SpecificGameParameters
        {
            [JSONValue(Name = "season")]
            public int season;

            [JSONValue(Name = "bubles", Type = JSONType.Array)]
            public object[] bubles;

            [JSONValue(Name = "freeSpinAmount")]
            public double freeSpinAmount;

            [JSONValue(Name = "pins", Type = JSONType.Array)]
            public Pin[] pins;
        }

        /// <summary>
        /// The values are both the symbol ids scanned for on the view reels and the Pin.type codes
        /// cast in BuildBannerAnimaion.
        /// </summary>
        private enum WinType
        {
            Coins = 13,
            Freespins = 12,
            Multiplier = 11
        }

        public WildLuckBannerAnimationComponent(WildLuckFreespinBottomPanelComponent bottomPanel)
        {
            _bottomPanel = bottomPanel;
        }

        private readonly List<SceneObject> _pawHolders = new List<SceneObject>();
        private SceneObject _seasonCompletePopup;
        private TextSceneObject _seasonCompletePopupText;
        private float _seasonCompletePopupDuration;
        private int _prevSeason;
        private int _currentSeason;
        /// <summary>
        /// Built lazily so the free-spin indicator's world position is read when a free-spins pin
        /// first needs it, not during initialization. X comes from the free-spins label and Y from
        /// the indicator converted into reel-scene space.
        /// </summary>
        private Lazy<Vector2D> _movePlaceholder;

        protected override void OnInitialize()
        {
            _banner = GameEnvironment.RootScene.BFSearch<SceneObject>("banner");
            _freeSpinTarget = GameEnvironment.RootScene.BFSearch<SceneObject>("fs_label_placeholder");
            _movePlaceholder =
                new Lazy<Vector2D>(() => new Vector2D(_freeSpinTarget.Model.Position.X,
                    Scenes.ReelScene.TransformWorldToLocal(
                        GameEnvironment.FreeSpinIndicator.SceneObject.Model.WorldPosition).Y));
            var bottomPanel = GameEnvironment.RootScene.BFSearch<SceneObject>("bottom_panel");
            _winTarget = bottomPanel.BFSearch<SceneObject>("win_text_placeholder");
            _multiplierTarget = bottomPanel.BFSearch<SceneObject>("multiplier_text_placeholder");
            _fly = GameEnvironment.RootScene.BFSearch<SceneObject>("fly");
            _flyTexts = _fly.FindAllById<TextSceneObject>("text");
            _footyState = _fly.StateMachine.FindStateById("footy");
            // Eight holders, "item_0" to "item_7"; the holder count drives all index wrapping
            // below.
            for (var i = 0; i < 8; i++)
                _pawHolders.Add(GameEnvironment.RootScene.BFSearch<SceneObject>("item_" + i));
            _pinHideDuration = _pawHolders[0].StateMachine.FindStateById("hide").EnterAction.Duration;

            _seasonCompletePopup = GameEnvironment.RootScene.BFSearch<SceneObject>("fs_change_popup");
            _seasonCompletePopupText = _seasonCompletePopup.BFSearch<TextSceneObject>("spins_text");
            // In the same units as the other action durations; ShowPopup shows the popup for half
            // of this and blocks for all of it.
            _seasonCompletePopupDuration = 2500;
            _deserializer = new JsonDeserializer(typeof (SpecificGameParameters));
        }

        protected override void OnStart()
        {
            // OnStop removes these same handlers, so the pair stays balanced.
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreeSpins;
        }

        /// <summary>
        /// Returns null when the response has no specific parameters or no pins, and the caller
        /// then skips the banner step.
        /// </summary>
        public AbstractIntervalAction BuildBannerAnimaion(SpinResponseEx currentResponse)
        {
            var userBet = currentResponse.AsOre().user_bet;
            if (userBet.specificGameParameters == null) return null;
            var param =
                (SpecificGameParameters) _deserializer.Deserialize(userBet.specificGameParameters);
            if (param.pins == null) return null;
            var viewReels = currentResponse.ViewReels;
            // Positions are collected reel by reel, top to bottom within a reel, and are matched
            // to param.pins by that order.
            var specIcons = new List<Tuple<int, int>>(); // reelItr, lineItr
            int i, j;
            for (i = 0; i < viewReels.Count; i++)
                for (j = 0; j < viewReels[i].Count; j++)
                    if (viewReels[i][j] == ((int) WinType.Coins) || viewReels[i][j] == ((int) WinType.Freespins) || viewReels[i][j] == ((int) WinType.Multiplier))
                        specIcons.Add(new Tuple<int, int>(i, j));
            var actions = new List<AbstractIntervalAction>();
            // Bubbles count the holders already filled before this spin.
            var pawInd = param.bubles != null ? param.bubles.Length : 0;
            // Steps back from the bubble count by the number of pins so the new pins fill the
            // holders that end at the current count. With 8 holders, 5 bubbles and 2 pins: (8 + 5
            // - 2) % 8 = 3, so the pins go to holders 3 and 4.
            pawInd = (_pawHolders.Count + pawInd - param.pins.Length)%_pawHolders.Count;
            for (i = 0; i < specIcons.Count; i++)
            {
                var specIcon = specIcons[i];
                var pin = param.pins[i];
                var winType = (WinType) pin.type;
                // Wraps past the last holder. With 1 bubble and 3 pins the start is 6, so the pins
                // use holders 6, 7 and 0.
                var pInd = pawInd%_pawHolders.Count;
                // The closure keeps this iteration's copies, and LazyAction defers building until
                // the sequence reaches this pin, so the shared marker is positioned only then.
                actions.Add(
                    new LazyAction(() => BuildPinAnimation(currentResponse, specIcon.Item1, specIcon.Item2, pInd, winType, pin)));
                pawInd++;
            }
            return new SequenceAction(actions, true);
        }

        /// <summary>
        /// Runs when its LazyAction starts, so the marker's placement and "footy" state below take
        /// effect at that moment.
        /// </summary>
        private AbstractIntervalAction BuildPinAnimation(SpinResponseEx response, int reelIndex, int lineIndex,
            int pawIndex, WinType winType, Pin pin)
        {
            var actions = new List<AbstractIntervalAction>();

            var reelEngine = GameEnvironment.ReelEngine;
            // The marker starts from the stopped symbol's entity position on the reels.
            var stoppedEntity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
            var mindexPosition = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            var pos = stoppedEntity.Get<Vector2D>(mindexPosition);

            _fly.Model.Position = pos;
            _fly.StateMachine.PostEvent(new ParamEvent<FastString>("footy"));
            // The move is also lazy, so it starts from the position set just above and lasts as
            // long as the "footy" enter action.
            actions.Add(new LazyAction(() => new MoveToObject(_fly, _pawHolders[pawIndex])
                .WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(_footyState.EnterAction.Duration)));
            // The state changes fire at once, and the empty action holds the sequence until the
            // holder's hide animation has finished.
            actions.Add(new ParallelAction(
                new FuncAction(() =>
                {
                    _fly.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
                    _pawHolders[pawIndex].StateMachine.PostEvent(new ParamEvent<FastString>("hide"));
                }, true),
                new EmptyAction().WithDuration(_pinHideDuration)));
            actions.Add(new LazyAction(() => BuildWinAnimation(winType, pin.value, pin.totalValue)));
            // Reaching the last holder completes the set, so the banner sequence is queued. The
            // season values are stored now, before BuildBannerAnimation is lazily built and reads
            // them.
            if (pawIndex == _pawHolders.Count - 1)
            {
                _prevSeason = pin.prevSeason;
                _currentSeason = pin.season;
                actions.Add(new LazyAction(() => BuildBannerAnimation(response)));
            }
            return new SequenceAction(actions, true);
        }

        /// <summary>
        /// Sets the marker's state and text and picks its target, then moves the marker there over
        /// 1500 and applies the value on arrival.
        /// </summary>
        private AbstractIntervalAction BuildWinAnimation(WinType winType, double value, double totalValue)
        {
            SceneObject target = null;
            switch (winType)
            {
                case WinType.Multiplier:
                    target = _multiplierTarget;
                    _fly.StateMachine.PostEvent(new ParamEvent<FastString>("multiply"));
                    // The label shows the pin's own value, but AddMultiplier below receives
                    // totalValue. For example, value 2 with totalValue 6 shows "x2" and sets the
                    // panel multiplier to 6.
                    SetFlyText("x" + (int) value);
                    break;
                case WinType.Freespins:
                    // Moves the free-spins target to the indicator-aligned spot before the marker
                    // flies to it.
                    _freeSpinTarget.Model.Position = _movePlaceholder.Value;
                    target = _freeSpinTarget;
                    _fly.StateMachine.PostEvent(new ParamEvent<FastString>("freeSpins"));
                    SetFlyText("+" + (int) value);
                    break;
                case WinType.Coins:
                    target = _winTarget;
                    _fly.StateMachine.PostEvent(new ParamEvent<FastString>("coins"));
                    SetFlyText(value.ToCommaSeparatedStringWithFractional());
                    break;
            }
            return new SequenceAction(new List<AbstractIntervalAction>
            {
                new MoveToObject(_fly, target)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(1500),
                new FuncAction(() => _fly.StateMachine.PostEvent(new ParamEvent<FastString>("default")), true),
                new FuncAction(() =>
                {
                    // Runs only after the move ends, so the panel or free-spin count changes when
                    // the marker arrives.
                    switch (winType)
                    {
                        case WinType.Multiplier:
                            AddMultiplier((int) totalValue);
                            break;
                        case WinType.Freespins:
                            AddFreespins((int) value);
                            break;
                        case WinType.Coins:
                            AddCoins(value);
                            break;
                    }
                }, true)
            }, true);
        }

        private AbstractIntervalAction BuildBannerAnimation(SpinResponseEx response)
        {
            // The video is chosen by the previous season; the static image set afterwards uses the
            // current season.
            var videoStateName = "video_" + _prevSeason;
            var videoDuration = _banner.StateMachine.FindStateById(videoStateName).EnterAction.Duration;
            return new SequenceAction(new List<AbstractIntervalAction>
            {
                new ParallelAction(new EmptyAction().WithDuration(videoDuration), new FuncAction(() =>
                {
                    _banner.StateMachine.PostEvent(new ParamEvent<FastString>(videoStateName));
                }, true)),
                ShowPopup(5),
                new FuncAction(() =>
                {
                    AddFreespins(5);
                }, true),
                new FuncAction(() =>
                {
                    // Resets the banner to the new season's still image and shows every holder
                    // again for the next set.
                    _banner.StateMachine.PostEvent(new ParamEvent<FastString>("static_" + _currentSeason));
                    foreach (var holder in _pawHolders)
                        holder.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
                }, true)
            }, true);
        }

        /// <summary>
        /// The text is set when the action is built, not when it plays.
        /// </summary>
        private AbstractIntervalAction ShowPopup(int count)
        {
            _seasonCompletePopupText.Text = "+" + count;
            // The parallel empty action keeps the whole step at _seasonCompletePopupDuration,
            // which leaves the second half as a pause after "hide".
            return new ParallelAction(new SequenceAction(
                new FuncAction(() => _seasonCompletePopup.StateMachine.PostEvent(new ParamEvent<FastString>("show")), true),
                new EmptyAction().WithDuration(_seasonCompletePopupDuration/2),
                new FuncAction(() => _seasonCompletePopup.StateMachine.PostEvent(new ParamEvent<FastString>("hide")), true)
                ), new EmptyAction().WithDuration(_seasonCompletePopupDuration));
        }

        private void AddFreespins(int value)
        {
            DispatchBubblingEvent(new AddFreeSpinEvent(value));
        }

        private void AddCoins(double value)
        {
            _bottomPanel.SetWin(value);
        }

        private void AddMultiplier(int value)
        {
            _bottomPanel.SetMultiplier(value);
        }

        /// <summary>
        /// Returns the banner and all holders to "default" once free spins end.
        /// </summary>
        private void OnEndFreeSpins(SpinResponseEx spinResponse)
        {
            _banner.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
            foreach (var holder in _pawHolders)
                holder.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        /// <summary>
        /// Restores the holder display at round start from the raw parameters. A missing parameter
        /// set means season 0 and no bubbles.
        /// </summary>
        private void OnStartFreeSpins(SpinResponseEx spinResponse)
        {
            var param = spinResponse.AsOre().user_bet.specificGameParameters;
            _currentSeason = 0;
            var bublesCount = 0;
            if (param != null)
            {
                _currentSeason = Convert.ToInt32(param["season"]);
                var objects = param["bubles"] as object[];
                if (objects != null)
                    bublesCount = objects.Length;
            }
            // Shows holders from the last one down to the bubble count, so holders 0 to
            // bublesCount - 1 are not changed. With 3 bubbles, holders 7 to 3 are shown.
            for (var i = _pawHolders.Count - 1; i >= bublesCount; i--)
                _pawHolders[i].StateMachine.PostEvent(new ParamEvent<FastString>("show"));
            _banner.StateMachine.PostEvent(new ParamEvent<FastString>("static_" + _currentSeason));
        }

        /// <summary>
        /// Every "text" child of the marker gets the same string.
        /// </summary>
        private void SetFlyText(string text)
        {
            foreach (var flyText in _flyTexts)
                flyText.Text = text;
        }
    }
}
