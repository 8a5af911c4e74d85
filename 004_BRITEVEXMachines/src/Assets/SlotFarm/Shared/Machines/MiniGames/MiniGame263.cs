/*
 * Runs a bonus game built around a ten-sector wheel and a set of numbered hippies, turning server
 * responses into round messages for the minigame engine. A wheel pick is reported as one icon: a
 * non-negative value opens that hippie's own round (round index value + 3), and a negative value
 * opens a round where the player taps any still-active sector. A hippie round reports a row of
 * prize icons, and the game then returns to the wheel. All rounds share the selected items, the
 * held values, the hippie counter and the current sector layout, which the restore path rebuilds
 * from the step history. Once four hippies are collected the game finishes on the win page.
 */
namespace BRITEVEX.Machines.MiniGames
{
    #region ~~~~~~~~~~~ Usings ~~~~~~~~~~~~~

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Evtero;
    using SYDENOR.Common.Utils;
    using Evtero.Ext;
    using Evtero.Scene;
    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;
    using BRITEVEX.Machines.MiniGames.Infra;
    using BRITEVEX.Shared.API.Model.GameNRE;

    #endregion

    /// <summary>
    /// Round 1 is the wheel and round 2 is the choose-any round. Hippie rounds use indexes 3 and
    /// up, so indexes 1 and 2 stay free.
    /// </summary>
    public class MiniGame263 : MiniGameBase
    {
        #region ~~~~~~~~~~~ Constant Variables ~~~~~~~~~~~~~

        /// <summary>
        /// These indexes are compared with MiniGameEngine.CurrentRoundIndex to pick the branch in
        /// the selection, load, ready and response handlers.
        /// </summary>
        private const int WheelRoundIndex = 1;
        private const int ChooseAnyRoundIndex = 2;

        private const string SignFormat = "sign_{0}";
        private const string MoveFormat = "move_{0}";
        private const string ShowFormat = "show_{0}";
        private const string IdleFormat = "idle_{0}";
        /// <summary>
        /// Expands to keys such as SECTORSTATE0 … SECTORSTATE9, one per sector, in the rotate-wheel
        /// message.
        /// </summary>
        private const string SectorStateFormat = "SECTORSTATE{0}";

        private const string Festival = "festival";
        private const string Blink = "blink";
        private const string Win = "win";
        private const string Lose = "lose";
        private const string On = "on";
        private const string Off = "off";
        private const string Bus = "bus";
        private const string Default = "default";

        private const string SpinAgain = "spin_again";

        private const string PlayWin = "play_win";
        private const string PlayLose = "play_lose";
        private const string PlaySpecialWin = "play_special_win";

        private const string ClickTheWheel = "click_the_wheel";

        #endregion

        #region ~~~~~~~ Message Parameters ~~~~~~~~~

        private const string Selected = "SELECTED";

        private const string Signs = "SIGNS";
        private const string SectorId = "SECTORID";
        private const string HippieId = "HIPPIEID";
        private const string SelectedHippies = "SELECTEDHIPPIES";
        private const string AllSelectedHippies = "ALLSELECTEDHIPPIES";

        private const string BusState = "BUSSTATE";
        private const string SoundState = "SOUNDSTATE";
        private const string MusicState = "MUSICSTATE";
        private const string SignState = "SIGNSTATE";
        private const string CursorState = "CURSORSTATE";
        private const string MultState = "MULTSTATE";
        private const string BlinkState = "BLINKSTATE";
        private const string FadeTextState = "FADETEXTSTATE";

        private const string PointsWin = "POINTSWIN";
        private const string PointsAll = "POINTSALL";
        private const string PointsMultiplied = "POINTSMULTIPLIED";
        private const string SectorStates = "SECTORSTATES";
        private const string HoldSectorStates = "HOLDSECTORSTATES";

        private const string AllSectors = "ALLSECTORS";
        private const string HoldSectors = "HOLDSECTORS";
        private const string ActiveSectors = "ACTIVESECTORS";
        private const string InActiveSectors = "INACTIVESECTORS";

        #endregion

        #region ~~~~~~~~ Private Methods ~~~~~~~~~~

        /// <summary>
        /// Resets the shared counters before the first wheel round, so a fresh game starts with no
        /// picks, no win and the unrotated initial layout.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            _totalWin = 0;

            initMessage.Picks = 1;
            initMessage.TotalWin = _totalWin;
            _hippiesSelected = 0;
            // Set to true so the first Initial result of the wheel round sends the bare Restore
            // message instead of the after-win hold message.
            _isRestored = true;
            _currentSectorMapping = _initSectorMapping.ToList();

            initMessage.SetValue(HippieId, _hippiesSelected);
            initMessage.SetValue(AllSectors, _allSectorIndexes);
            initMessage.SetValue(SectorStates, _currentSectorMapping.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            initMessage.SetValue(FadeTextState, ClickTheWheel);
            initMessage.SetValue(SelectedHippies, new List<int>());
            initMessage.SetValue(Signs, new List<int>());

            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        /// <summary>
        /// Rebuilds the state from bonus_step_history. Single-icon steps are wheel picks and other
        /// steps are hippie-round results. It then returns the round that the last step leads to.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            CommonResponse[] messages = bonusMessage.bonus_step_history;
            CommonResponse lastMessage = messages.Last();

            // The last step counts as finished when it holds five icons (a hippie result) or when
            // its first icon is negative (a choose-any pick). A non-negative single pick means its
            // hippie round is still pending.
            bool isHippieRound = lastMessage.icons.Count() == 5 || lastMessage.icons[0] < 0;

            // Every single-icon step is taken as a wheel pick, in history order, and
            // _selectedWheelItems is replaced with that list.
            _selectedWheelItems = messages.Where(s => s.icons.Length == 1).Select(s => s.icons[0]).ToList();
            _restoredWheelItems.InsertRange(0, _selectedWheelItems);
            // Only a restore that lands back on the plain wheel after a completed hippie round
            // uses the Restore message. Other cases get hold data in the after-win message.
            _isRestored = isHippieRound && _selectedWheelItems.Last() >= 0;

            // These values stay visible on the wheel after the rebuild. The last pick is held, and
            // so is a negative pick just before it, so that sector is not greyed out.
            if (!isHippieRound || _selectedWheelItems.Last() < 0)
            {
                _indexesToHold.Add(messages.Last().icons[0]);

                if (messages.Length > 1 && messages[messages.Length - 2].icons.Count() == 1 && messages[messages.Length - 2].icons[0] < 0)
                {
                    _indexesToHold.Add(messages[messages.Length - 2].icons[0]);
                }
            }

            _totalWin = (int)messages.Last().amount;

            // Each non-negative pick counts as one collected hippie. For example, picks [2, -1, 0]
            // give 2.
            _hippiesSelected = _selectedWheelItems.Count(i => i >= 0);

            int restoreIndex = _selectedWheelItems.Last();
            _currentSectorMapping = this.CalculateCurrentMapping();
            // The same rotation as a live spin but without the random extra half turn. A pick of 1
            // gives offset 5 - 1 - 1 = 3, a pick of -1 gives 0, and a pick of -2 gives 5.
            _currentSectorMapping = this.CalculateMappingWithOffset(restoreIndex >= 0 ? 5 - restoreIndex - 1 : restoreIndex == -1 ? 0 : 5);

            // The hippie picked last has no result yet, so the game resumes in that hippie's
            // round.
            if (!isHippieRound)
            {
                return this.CreateHippieRoundMessage(lastMessage.icons[0]);
            }

            // A negative last pick resumes in the choose-any round. Otherwise it resumes in the
            // plain wheel round.
            return this.CreateWheelRoundMessage(_selectedWheelItems.Last() < 0);
        }

        /// <summary>
        /// Builds the layout from _initSectorMapping and greys out picked values as -3, leaving
        /// held values visible. With picks [2, 0] and 0 held, sectors 2 and 6 become -3:
        /// {-1,3,-3,1,0,-2,3,-3,1,0}.
        /// </summary>
        private List<int> CalculateCurrentMapping()
        {
            var map = _initSectorMapping.ToList();

            foreach (int i in _selectedWheelItems)
            {
                for (int j = 0; j < _initSectorMapping.Length; j++)
                {
                    // A negative value picked last is added to the holds on the first sector pass.
                    // Later passes then skip it, so it stays visible. Earlier negative picks are
                    // greyed out like any other.
                    if (i < 0 && i == _selectedWheelItems.Last() && !_indexesToHold.Contains(i))
                    {
                        _indexesToHold.Add(i);
                    }
                    else if (_initSectorMapping[j] == i && !_indexesToHold.Contains(i))
                    {
                        // -3 sits outside the real values (-2 to 3), so GetActiveSectors and the
                        // choose-any tap check treat the sector as inactive.
                        map[j] = -3;
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Rotates the layout left by offset, so the sector at that position becomes index 0. An
        /// offset of 0 returns the same list instance, not a copy.
        /// </summary>
        private List<int> CalculateMappingWithOffset(int offset)
        {
            if (offset == 0)
            {
                return _currentSectorMapping;
            }

            // Offset must lie in 0..Count. The rotate formula yields 0 to 9 for picks from -2 to
            // 3.
            List<int> firstPart = _currentSectorMapping.GetRange(0, offset);
            List<int> secondPart = _currentSectorMapping.GetRange(offset, _currentSectorMapping.Count - offset);

            secondPart.AddRange(firstPart);

            return secondPart;
        }

        /// <summary>
        /// Only the newest history step is read. One icon means a wheel or choose-any pick, and any
        /// other count means a hippie-round prize row.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            CommonResponse commonResponse = response.bonus_step_history.Last();
            if (commonResponse.icons.Count() == 1)
            {
                int wheelIndex = (int)commonResponse.icons[0];
                // Picks that arrive after the game is closed are not recorded, so a final pick
                // neither grows the counters nor adds a hold.
                if (GameState != BonusState.Closed)
                {
                    _indexesToHold.Add(wheelIndex);
                    _selectedWheelItems.Add(wheelIndex);
                }

                if (MiniGameEngine.CurrentRoundIndex == WheelRoundIndex)
                {
                    _currentSectorMapping = this.CalculateCurrentMapping();
                    // The half turn is chosen at random. Sectors 1–4 and 6–9 repeat the values
                    // 3,2,1,0, so both halves can bring the picked value to index 0.
                    bool isLeft = new Random().Next() % 2 == 0;
                    // A pick of 2 with isLeft gives 5 - 2 + 5 - 1 = 7. Rotating the layout by 7
                    // starts it at initial sector 7, whose value is 2.
                    _currentSectorMapping = this.CalculateMappingWithOffset(wheelIndex >= 0 ? 5 - wheelIndex + (isLeft ? 5 : 0) - 1 : wheelIndex == -1 ? 0 : 5);

                    yield return this.CreateRotateWheelMessage();

                    // After the spin a closed game stops here. An open game goes on to the
                    // choose-any round for a negative pick, or to that hippie's round.
                    if (GameState != BonusState.Closed)
                    {
                        if (wheelIndex < 0)
                        {
                            yield return this.CreateWheelRoundMessage(true);
                        }
                        else
                        {
                            yield return this.CreateHippieRoundMessage(wheelIndex);
                        }
                    }
                }
                else if (MiniGameEngine.CurrentRoundIndex == ChooseAnyRoundIndex)
                {
                    // In the choose-any round the response echoes the value of the tapped sector.
                    // _sectorSelected comes from OnUserSelection.
                    yield return this.CreateHippieChosenRoundMessage(wheelIndex, (int)_sectorSelected);
                }
            }
            else
            {
                // Tells OnRoundReady to send the game back to the wheel once this prize message
                // has been shown.
                _isHippieRound = true;
                // At four hippies the state is set to Open so that OnRoundReady's check passes
                // (GameState != Closed) and the finish message is built.
                if (_hippiesSelected == 4)
                {
                    SetGameState(BonusState.Open);
                }

                yield return this.CreateWinMessage(response, localSelection);
            }
        }

        /// <summary>
        /// Lists the sectors whose values are held, with their values, so the wheel can keep them
        /// highlighted, then clears the holds. Needs at least one non-negative pick for HippieId.
        /// </summary>
        private IMessageCore CreateAfterWinWheelRoundMessage()
        {
            var initMessage = new RoundMessage(MessageResult.Bonus);

            var toHold = new List<int>();
            var allChange = new List<int>();

            // Scans positions in the current rotated layout, so HoldSectors are indexes on screen,
            // not in the initial layout.
            for (int i = 0; i < _currentSectorMapping.Count; i++)
            {
                if (_indexesToHold.Contains(_currentSectorMapping[i]))
                {
                    toHold.Add(i);
                    allChange.Add(_currentSectorMapping[i]);
                }
            }

            initMessage.SetValue(HoldSectors, toHold);
            initMessage.SetValue(HoldSectorStates, allChange.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            initMessage.SetValue(HippieId, _selectedWheelItems.Last(i => i >= 0));

            // The holds apply to one wheel load only. After this, CalculateCurrentMapping greys
            // those values out on the next spin.
            _indexesToHold.Clear();

            return initMessage;
        }

        /// <summary>
        /// Sends the state of all ten sectors after rotation, plus the cursor, bus, sign, sound and
        /// music states for the pick result.
        /// </summary>
        private IMessageCore CreateRotateWheelMessage()
        {
            var initMessage = new RoundMessage(MessageResult.RotateWheel);

            int state;
            foreach (int sector in _allSectorIndexes)
            {
                state = _currentSectorMapping[sector];
                initMessage.SetValue(string.Format(SectorStateFormat, sector), state);
            }

            // Reads the pick recorded in ConvertResponceToMessage. LastOrDefault gives 0 when
            // nothing has been picked yet.
            int wheelIndex = _selectedWheelItems.LastOrDefault();
            if (wheelIndex >= 0 && GameState != BonusState.Closed)
            {
                initMessage.SetValue(CursorState, Blink);
                initMessage.SetValue(BusState, string.Format(CultureInfo.InvariantCulture, MoveFormat, _hippiesSelected));
                initMessage.SetValue(SoundState, PlayWin);
                initMessage.SetValue(SignState, string.Format(CultureInfo.InvariantCulture, ShowFormat, wheelIndex));
                initMessage.SetValue(HippieId, _hippiesSelected);
                initMessage.SetValue(MusicState, On);

                // The counter grows only after the message is built. The bus move and HippieId use
                // the count from before this pick.
                ++_hippiesSelected;
            }
            else
            {
                // A negative pick, or any pick once the game is closed, takes this branch. The
                // closed state chooses lose sound with music off, and otherwise special-win sound
                // with music on.
                initMessage.SetValue(HippieId, 3);

                initMessage.SetValue(SignState, Default);
                initMessage.SetValue(CursorState, Default);

                initMessage.SetValue(BusState, string.Format(CultureInfo.InvariantCulture, IdleFormat, _hippiesSelected));

                initMessage.SetValue(SoundState, GameState == BonusState.Closed ? PlayLose : PlaySpecialWin);
                initMessage.SetValue(MusicState, GameState == BonusState.Closed ? Off : On);
            }

            return initMessage;
        }

        /// <summary>
        /// Builds the jump to the plain wheel round (with the spin-again text) or to the choose-any
        /// round. It carries the current layout and the signs collected so far.
        /// </summary>
        private INextRoundMessage CreateWheelRoundMessage(bool isChooseAny)
        {
            var initMessage = new RoundMessage
            {
                TotalWin = _totalWin,
                Picks = 1
            };

            int selection;
            if (!isChooseAny)
            {
                selection = WheelRoundIndex;
                initMessage.SetValue(FadeTextState, SpinAgain);
            }
            else
            {
                selection = ChooseAnyRoundIndex;
            }

            initMessage.SetValue(HippieId, _hippiesSelected);
            initMessage.SetValue(AllSectors, _allSectorIndexes);
            initMessage.SetValue(SectorStates, _currentSectorMapping.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            // AllSelectedHippies lists every non-negative pick. SelectedHippies leaves out the
            // held ones, which are still shown on the wheel.
            initMessage.SetValue(AllSelectedHippies, _selectedWheelItems.Where(i => i >= 0));
            initMessage.SetValue(SelectedHippies, _selectedWheelItems.Where(i => i >= 0 && !_indexesToHold.Contains(i)));

            var signs = new List<int>();
            // Signs are numbered by collection order, 0 to _hippiesSelected - 1, not by hippie
            // value.
            for(int i = 0; i < _hippiesSelected; i++)
            {
                signs.Add(i);
            }

            initMessage.SetValue(Signs, signs);

            var nextRoundMessage = new NextRoundMessage(selection, initMessage);

            return nextRoundMessage;
        }

        /// <summary>
        /// Returns the positions whose value is not negative. Both greyed (-3) and negative special
        /// sectors are left out.
        /// </summary>
        private static List<int> GetActiveSectors(IReadOnlyList<int> sectorMapping)
        {
            List<int> result = new List<int>();

            for (int i = 0; i < sectorMapping.Count; i++)
            {
                if (sectorMapping[i] >= 0)
                {
                    result.Add(i);
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the ten sectors into active and inactive lists for the choose-any round, which
        /// enables the sectors that can be tapped.
        /// </summary>
        private IMessageCore CreateActivateSectorsRoundMessage()
        {
            var initMessage = new RoundMessage(MessageResult.Bonus);

            List<int> activeSectors = GetActiveSectors(_currentSectorMapping);
            initMessage.SetValue(ActiveSectors, activeSectors);
            // Except also drops duplicates, which cannot occur here because the indexes are 0–9.
            initMessage.SetValue(InActiveSectors, this._allSectorIndexes.Except(activeSectors));

            return initMessage;
        }

        private static IMessageCore CreateRestoreWheelRoundMessage()
        {
            var initMessage = new RoundMessage(MessageResult.Restore);

            return initMessage;
        }

        /// <summary>
        /// Reports the hippie value taken from the tapped sector and the sector index, then counts
        /// one more hippie, like a positive wheel pick.
        /// </summary>
        private IMessageCore CreateHippieChosenRoundMessage(int hippieIndex, int selection)
        {
            var initMessage = new RoundMessage(MessageResult.Player);

            initMessage.SetValue(ActiveSectors, GetActiveSectors(_currentSectorMapping));
            initMessage.SetValue(HippieId, _hippiesSelected);
            initMessage.SetValue(SignState, hippieIndex);
            initMessage.SetValue(SectorId, selection);

            ++_hippiesSelected;

            return initMessage;
        }

        /// <summary>
        /// Hippie rounds start at index 3, so value 0 goes to round 3 and value 3 to round 6.
        /// </summary>
        private INextRoundMessage CreateHippieRoundMessage(int hippieIndex)
        {
            var initMessage = new RoundMessage
            {
                TotalWin = _totalWin,
                Picks = 1
            };

            return new NextRoundMessage(hippieIndex + 3, initMessage);
        }

        /// <summary>
        /// Reuses the after-win hold data, so the held sectors and the last hippie stay visible on
        /// the finish screen.
        /// </summary>
        private IMessageCore CreateFinishGameRoundMessage()
        {
            var init = this.CreateAfterWinWheelRoundMessage();
            init.Result = MessageResult.Finish;

            return init;
        }

        /// <summary>
        /// Applies the multiplier to the selected prize, adds it to the running total and reports
        /// both the base and the multiplied amounts.
        /// </summary>
        private IMessageCore CreateWinMessage(CommonResponse response, int localSelection)
        {
            int[] arr = response.icons;
            int mult = response.multiplayer;

            // Writes into response.icons itself, so PointsAll shows the multiplied value at the
            // selected slot. For example, icons [10,20,…], selection 1 and multiplier 2 give 40
            // there, with PointsWin 20.
            arr[response.userSelection] *= mult;
            int bonusWin = arr[response.userSelection];

            _totalWin += bonusWin;

            var initMessage = new RoundMessage(MessageResult.Player)
            {
                TotalWin = _totalWin,
                SelectionArgs = this.GetSelectionArgs(localSelection),
            };

            // Dividing by mult recovers the base amount. MultState and BlinkState switch on only
            // for a multiplier of exactly 2.
            initMessage.SetValue(PointsWin, bonusWin / mult);
            initMessage.SetValue(PointsMultiplied, bonusWin);
            initMessage.SetValue(MultState, mult == 2 ? On : Off);
            initMessage.SetValue(BlinkState, mult == 2 ? Blink : Win);

            initMessage.SetValue(Selected, localSelection);

            initMessage.SetValue(PointsAll, arr);

            return initMessage;
        }

        #endregion

        #region ~~~~~~ Overrides ~~~~~~~~~~~

        /// <summary>
        /// In the wheel and choose-any rounds, only the first valid tap after a round load is
        /// passed on. Other rounds forward the event unchanged.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            int currentRoundIndex = MiniGameEngine.CurrentRoundIndex;
            if (currentRoundIndex == WheelRoundIndex || currentRoundIndex == ChooseAnyRoundIndex)
            {
                // OnRoundLoaded clears this flag, so taps made while a response is pending are
                // dropped.
                if (!_isWheelTapped)
                {
                    _isWheelTapped = true;

                    SelectionEventArgs args;
                    if (currentRoundIndex == ChooseAnyRoundIndex)
                    {
                        // Greyed or special sectors reject the tap and clear the flag, so the
                        // player can tap again.
                        if (_currentSectorMapping[e.Index] < 0)
                        {
                            _isWheelTapped = false;
                            return;
                        }

                        _sectorSelected = e.Index;
                        args = new SelectionEventArgs(_sectorSelected, _currentSectorMapping[e.Index]);
                    }
                    else
                    {
                        // Any tap on the plain wheel is sent as selection 0 with value 0, since
                        // the server picks the result.
                        args = new SelectionEventArgs(0, 0);
                    }

                    base.OnUserSelection(sender, args);
                }
            }
            else
            {
                base.OnUserSelection(sender, e);
            }
        }

        /// <summary>
        /// Re-layers the bus and signs each time a wheel round loads, based on how many hippies
        /// have been collected.
        /// </summary>
        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            int currentRoundIndex = MiniGameEngine.CurrentRoundIndex;
            if (currentRoundIndex == WheelRoundIndex || currentRoundIndex == ChooseAnyRoundIndex)
            {
                this._isWheelTapped = false;

                // The bus drops by the hippie count, with one extra step at 1 and at 4 and one
                // less at 3. For example, 1 hippie lowers it by 2 and 3 hippies by 2.
                int drawOrderToDecr = _hippiesSelected;
                if (this._hippiesSelected == 1)
                {
                    ++drawOrderToDecr;
                }

                if (this._hippiesSelected == 3)
                {
                    --drawOrderToDecr;
                }

                if (this._hippiesSelected == 4)
                {
                    ++drawOrderToDecr;

                    SceneObject festival = this.MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(Festival);
                    festival.DrawOrder = festival.DrawOrder + 1;
                }

                SceneObject bus = this.MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(Bus);

                bus.DrawOrder = bus.DrawOrder - drawOrderToDecr;

                int busOrder = this.MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(Bus).DrawOrder;

                // The next sign to collect goes just under the bus, and the last collected sign
                // goes just over it. At 4 there is no next sign, and at 0 no previous one.
                if (this._hippiesSelected < 4)
                {
                    SceneObject nextSign = this.MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(string.Format(CultureInfo.InvariantCulture, SignFormat, this._hippiesSelected));
                    nextSign.DrawOrder = busOrder - 1;
                }

                if (this._hippiesSelected > 0)
                {
                    SceneObject prevSign = this.MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>(string.Format(CultureInfo.InvariantCulture, SignFormat, this._hippiesSelected - 1));
                    prevSign.DrawOrder = busOrder + 1;
                }
            }
        }

        /// <summary>
        /// Sends follow-up messages once a round has drawn its content. Order matters, because the
        /// hippie-round return must take place before the wheel handling.
        /// </summary>
        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            // A shown prize result sends the game back to the wheel round. While a hippie round
            // has not reached a Player result, nothing else happens.
            if (this._isHippieRound && e.RoundContext.Result == MessageResult.Player)
            {
                this._isHippieRound = false;
                MiniGameEngine.ProceedMessage(this.CreateWheelRoundMessage(false), true);
            }
            else if (this._isHippieRound)
            {
                return;
            }

            // A Response message goes first, then either the finish message or the
            // restore/after-win message.
            if (e.RoundIndex == WheelRoundIndex && e.RoundContext.Result == MessageResult.Initial)
            {
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Response), true);

                // Storing the finish message before closing the state keeps it as the last
                // message. Closing also makes later wheel picks skip recording.
                if (_hippiesSelected == 4 && GameState != BonusState.Closed)
                {
                    IMessageCore message = this.CreateFinishGameRoundMessage();
                    this.SetLastMessage(message, false);
                    this.SetGameState(BonusState.Closed);

                    MiniGameEngine.ProceedMessage(message, true);
                }
                else
                {
                    // _isRestored lasts for one wheel load only, so later returns to the wheel get
                    // the hold data.
                    MiniGameEngine.ProceedMessage(this._isRestored ? CreateRestoreWheelRoundMessage() : this.CreateAfterWinWheelRoundMessage(), true);
                    this._isRestored = false;
                }
            }
            else if (e.RoundIndex == ChooseAnyRoundIndex && e.RoundContext.Result == MessageResult.Initial)
            {
                // The choose-any round starts by enabling only sectors with a non-negative value.
                MiniGameEngine.ProceedMessage(this.CreateActivateSectorsRoundMessage(), true);
            }
        }

        /// <summary>
        /// Re-throws a missing-parameter failure with the round index and a dump of the response
        /// added to its message.
        /// </summary>
        protected override void OnResponse(CommonResponse response, int selection)
        {
            try
            {
                base.OnResponse(response, selection);
            }
            catch (MinigameEngine.Infrastructure.Executor.Message.MissingParameterException ex)
            {
                throw new MinigameEngine.Infrastructure.Executor.Message.MissingParameterException(ex.ParamName, $"{ex.Message}.\nCurrent round index: {MiniGameEngine.CurrentRoundIndex}. Response: \n{ObjectDumper.Dump(response)}");
            }
        }

        /// <summary>
        /// The win page is chosen only when four hippies were collected. Any other finish shows the
        /// lose page.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finishRoundMessage = new RoundMessage();
            finishRoundMessage.SetValue("Page", _hippiesSelected == 4 ? Win : Lose);
            finishRoundMessage.SetValue("FinishFormula", GetFormula(response));
            finishRoundMessage.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedStringWithFractional());

            return finishRoundMessage;
        }

        /// <summary>
        /// Rejects a response whose values lack 0. While bonusStateInt is 0 it also rejects cases
        /// where the game should already have closed.
        /// </summary>
        protected override bool ValidateStartGameResponse(CommonResponse response, int selection, out string errorMessage)
        {
            if (!response.values.Contains(0))
            {
                errorMessage = "Wrong indexes of the wheel items received";
                return false;
            }
            else if (response.icons != null && response.bonusStateInt == 0)
            {
                // A repeated single pick, or a prize row after four hippies, while bonusStateInt
                // is still 0, fails with the messages below.
                if (response.icons.Count() == 1 && this._selectedWheelItems.Contains(response.icons[0]))
                {
                    errorMessage = "Game was not closed after stop sign was picked";
                    return false;
                }
                else if (response.icons.Count() == 5 && this._hippiesSelected == 4)
                {
                    errorMessage = "Game was not closed after all hippies were picked";
                    return false;
                }
            }

            errorMessage = null;
            return true;
        }

        #endregion

        #region ~~~~~~~~~ Private Variables ~~~~~~~~~

        /// <summary>
        /// Wheel and choose-any picks in order. Negative entries are the special sectors, and
        /// non-negative entries are hippie values 0–3.
        /// </summary>
        private List<int> _selectedWheelItems = new List<int>();
        private readonly List<int> _restoredWheelItems = new List<int>();

        private readonly int[] _allSectorIndexes = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        /// <summary>
        /// Initial value of each sector: -1 at sector 0, -2 at sector 5, and hippie values 3,2,1,0
        /// repeated in both halves.
        /// </summary>
        private readonly int[] _initSectorMapping = { -1, 3, 2, 1, 0, -2, 3, 2, 1, 0 };
        /// <summary>
        /// Current rotated layout, where -3 marks a greyed-out value. It is rebuilt on each spin
        /// and on restore.
        /// </summary>
        private List<int> _currentSectorMapping = new List<int>(10);
        /// <summary>
        /// Values that stay visible in this wheel load. They are cleared by
        /// CreateAfterWinWheelRoundMessage.
        /// </summary>
        private readonly List<int> _indexesToHold = new List<int>();

        /// <summary>
        /// One-tap guard for the wheel and choose-any rounds.
        /// </summary>
        private bool _isWheelTapped;

        /// <summary>
        /// Number of hippies collected, from 0 to 4. It drives the layering, the signs, the finish
        /// check and the finish page.
        /// </summary>
        private int _hippiesSelected;
        private int _totalWin;
        private int _sectorSelected;

        /// <summary>
        /// Chooses the bare Restore message for the next wheel load.
        /// </summary>
        private bool _isRestored;
        /// <summary>
        /// Set by a prize-row response and cleared by OnRoundReady when it sends the game back to
        /// the wheel.
        /// </summary>
        private bool _isHippieRound;

        #endregion
    }
}
