/*
 * Runs a bonus feature built from three independent sub-games (captains table, meet the crew, ship
 * of fools) and sends server responses and user taps to whichever one is active. LoadStartRound
 * either restores a session or builds an intro round. The player's first tap goes through
 * SendStartGameRequest and OnStartGameResponse, which map it through the server's value list to a
 * game id and call SwitchGames. After that, ConvertResponceToMessage turns each pick response into
 * an ordered run of round messages, while OnRoundReady and OnUserSelection push extra messages to
 * the engine around videos and round changes. State is shared through the sub-game objects' flags
 * and press lists and through _gameId, _freeSpinMultiplier and _lastRoundMessage, so SwitchGames
 * has to run before anything dereferences _activeGame.
 */
using Autofac;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGames276;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;

namespace BRITEVEX.Machines.MiniGames
{
    #region documentation
    /*
     * Контроллер для мини-игры Lovely Boat (276).
     * Мини-игра содержит 3 мини-игры, запускаемые независимо друг от друга.
     * Соответственно, заложена возможность работы сразу с тремя типами входящих сообщений
     * (например, открывающиеся бонус-карты в Ship of Fools и селект иконки члена команды в Meet The Crew).
     * Во время запуска 1-й мини-игры с сервера приходит список значений игр [0, 1, 2], и все игры делают приведение значений к индексам.
     */
    #endregion

    class MiniGame276 : MiniGameBase
    {
        #region public properties

        public const string FreeSpinMultiplierKey = "FreeSpinMultiplier";

        #endregion

        #region private fields

        /// <summary>
        /// A value of -1 means no sub-game is chosen yet, and InitializeStartMessage keeps the
        /// intro active only in that case; after a choice it holds 0, 1 or 2, the ids SwitchGames
        /// accepts.
        /// </summary>
        private int _gameId = -1;
        /// <summary>
        /// Divisor applied to amount and totalWin when the finish values are shown; it stays 1
        /// unless the spin response reports a multiplier above 1, so a total win of 300 with
        /// multiplier 3 is shown as 100.
        /// </summary>
        private int _freeSpinMultiplier = 1;
        /// <summary>
        /// List copied from the start response's values; the player's tap index selects the game id
        /// from it.
        /// </summary>
        private List<int> _gameIds;
        /// <summary>
        /// Points at one of the three sub-game fields below once SwitchGames has run, and is null
        /// until then.
        /// </summary>
        private MiniGames276.LoveBoatGameBase _activeGame;
        /// <summary>
        /// Handles the game-selection round and the intro video; its IsActive is set in
        /// InitializeStartMessage and cleared when the video ends or is skipped.
        /// </summary>
        private readonly DeckChairsIntro _intro = new DeckChairsIntro();
        /// <summary>
        /// Each sub-game object lives as long as the controller and is reused; SwitchGames sets
        /// IsActive on exactly one of them and clears it on the other two.
        /// </summary>
        private readonly MeetTheCrewGame _meetTheCrewGame = new MeetTheCrewGame();
        private readonly CaptainsTableGame _captainsTableGame = new CaptainsTableGame();
        private readonly ShipOfFoolsGame _shipOfFoolsGame = new ShipOfFoolsGame();

        /// <summary>
        /// Finish round stored when a captains-table game closes during the crew-member choice;
        /// OnRoundReady sends it later, on a plate round with a None result.
        /// </summary>
        private NextRoundMessage _lastRoundMessage;

        #endregion

        #region protected methods

        /// <summary>
        /// Sets a single pick on the start message before the base setup runs, then turns the intro
        /// on only while no game id has been restored or chosen.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.Picks = 1;

            base.InitializeStartMessage(initMessage, bonusMessage);

            _intro.IsActive = _gameId == -1;
        }

        /// <summary>
        /// Builds the opening round. A restored session rebuilds the chosen sub-game, a response
        /// that already carries values resumes that sub-game, and otherwise an intro round at index
        /// 0 is shown. The result is loaded into the engine and also returned.
        /// </summary>
        protected override INextRoundMessage LoadStartRound(CommonResponse response)
        {
            // Runs before GameState is read below.
            SetGameState(response);

            // Only multipliers above 1 replace the default, so a missing AdditionalParams or a
            // multiplier of 0 or 1 leaves the divisor at 1.
            if (AdditionalParams != null && AdditionalParams.SpinResponse.FreeSpinsMultiplier > 1)
                _freeSpinMultiplier = AdditionalParams.SpinResponse.FreeSpinsMultiplier;

            INextRoundMessage message;

            if (GameState == BonusState.Restored)
            {
                message = CreateRestoreMessages(response);
                message.IsRestore = true;
            }
            else
            {
                var initMessage = new RoundMessage();

                // FG поиграли несколько раз, вернулись в игру и их выбрасывает сюда.
                if (response.values != null)
                {
                    // Game id is the value at userSelection: values [2, 0, 1] with userSelection 1
                    // give id 0, which SwitchGames maps to the captains-table game.
                    _gameId = response.values[response.userSelection];

                    SwitchGames(_gameId, _freeSpinMultiplier);

                    // With a positive amount the sub-game rebuilds its round from the response;
                    // with zero or less it starts at its own first round.
                    message = response.amount > 0 
                        ? _activeGame.CreateRestoreMessage(response) 
                        : _activeGame.CreateFirstRoundMessage();
                }
                else
                {
                    // No values yet, so round 0 carries the intro start message, which
                    // InitializeStartMessage below fills in after it is wrapped here.
                    message = new NextRoundMessage(0, initMessage);
                }

                // Runs in both non-restore branches, so the intro flag reflects whether _gameId
                // was set just above.
                InitializeStartMessage(initMessage, response);
            }

            MiniGameEngine.LoadRound(message);

            return message;
        }

        /// <summary>
        /// Recomputes the game id from values and userSelection, activates that sub-game with the
        /// current multiplier, and lets it rebuild its round from the response; values must be
        /// non-null here.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            _gameId = bonusMessage.values[bonusMessage.userSelection];

            SwitchGames(_gameId, _freeSpinMultiplier);

            return _activeGame.CreateRestoreMessage(bonusMessage);
        }

        /// <summary>
        /// Finish round carries the formula, the multiplier-divided total win, and the game id
        /// under PAGE.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finishMessage = new RoundMessage();

            finishMessage.SetValue("FinishFormula", GetFormula(response));
            finishMessage.SetValue("TotalWinResult", (response.totalWin / _freeSpinMultiplier).ToCommaSeparatedStringWithFractional());
            finishMessage.SetValue("PAGE", _gameId);

            return finishMessage;
        }

        /// <summary>
        /// Formula reads amount x total bet = total win, with amount and total win divided by the
        /// multiplier: amount 6, totalbet 5, totalWin 30 and multiplier 3 give 2 x 5 = 10 before
        /// number formatting.
        /// </summary>
        protected override string GetFormula(CommonResponse response)
        {
            return string.Format("{0} x {1} = {2}",
                (response.amount / _freeSpinMultiplier).ToCommaSeparatedString(),
                response.totalbet.ToCommaSeparatedStringWithFractional(),
                (response.totalWin / _freeSpinMultiplier).ToCommaSeparatedStringWithFractional());
        }

        /// <summary>
        /// Turns one pick response into ordered messages for the active sub-game. As an iterator it
        /// updates win amounts and sub-game state only when the caller enumerates it, and it yields
        /// nothing if no sub-game is active.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            if (_activeGame is MeetTheCrewGame)
            {
                // Normal pick: on a lose, the lose and dimmed messages are followed by a rescue
                // round and the sequence stops; otherwise win, dimmed and a video popup follow.
                if (!_meetTheCrewGame.IsOnRescue)
                {
                    // Runs before LastPickResult is read below.
                    _meetTheCrewGame.AddWinAmount(bonusMessage.levelAmount);

                    yield return _meetTheCrewGame.LastPickResult == PickResult.Lose 
                        ? _meetTheCrewGame.CreateLoseMessage(GetSelectionArgs(bonusMessage.userSelection))
                        : _meetTheCrewGame.CreateWinMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));

                    yield return _meetTheCrewGame.CreateDimmedMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));

                    if (_meetTheCrewGame.LastPickResult == PickResult.Lose)
                    {
                        yield return _meetTheCrewGame.CreateRescueRoundMessage();
                        yield break;
                    }

                    yield return _meetTheCrewGame.CreateVideoPopupMessage();
                }
                else
                {
                    // Rescue pick: a win shows the rescue win and dimmed messages and then
                    // restarts at the first round; a lose shows the rescue lose and dimmed
                    // messages; any other result yields nothing.
                    _meetTheCrewGame.SetRescueResult(bonusMessage);

                    if (_meetTheCrewGame.LastPickResult == PickResult.Win)
                    {
                        yield return _meetTheCrewGame.CreateRescueWinMessage(GetSelectionArgs(bonusMessage.userSelection));
                        yield return _meetTheCrewGame.CreateRescueDimmedMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));

                        yield return _meetTheCrewGame.CreateFirstRoundMessage();
                    }
                    else if (_meetTheCrewGame.LastPickResult == PickResult.Lose)
                    {
                        yield return _meetTheCrewGame.CreateRescueLoseMessage(GetSelectionArgs(bonusMessage.userSelection));
                        yield return _meetTheCrewGame.CreateRescueDimmedMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));
                    }
                }
            }
            else if (_activeGame is CaptainsTableGame)
            {
                if (_captainsTableGame.IsChooseCrewMember)
                {
                    //сначала видео с одной картинкой на полу, затем select члена команды, затем анимации кают, на выбор одной из них, далее "отвечающая" тарелка.
                    yield return _captainsTableGame.CreatePickCrewMemberMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));
                    yield return _captainsTableGame.CreateStartVideoMessage(bonusMessage.userSelection);
                    
                    // If the game closes on the crew pick, the finish round is stored instead of
                    // yielded, so the plate animations from the start video play out first.
                    if (GameState == BonusState.Closed)
                        _lastRoundMessage = new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(bonusMessage));
                }
                else
                {
                    _captainsTableGame.AddWinAmount(bonusMessage.levelAmount);

                    // None yields nothing, and any value outside the four cases throws when this
                    // point is enumerated.
                    switch (_captainsTableGame.LastPickResult)
                    {
                        case PickResult.Win:
                            yield return _captainsTableGame.CreateWinMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));
                            break;
                        case PickResult.BigWin:
                            // A big win is followed by the sub-game's first round again.
                            yield return _captainsTableGame.CreateBigWinMessage(GetSelectionArgs(bonusMessage.userSelection));
                            yield return _captainsTableGame.CreateFirstRoundMessage();
                            break;
                        case PickResult.Lose:
                            yield return _captainsTableGame.CreateLoseMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));
                            break;
                        case PickResult.None:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // Once the bonus is closed, the sound stop comes after whatever the pick
                    // produced.
                    if (GameState == BonusState.Closed)
                        yield return _captainsTableGame.CreateStopSoundMessage();
                }
            }
            else if (_activeGame is ShipOfFoolsGame)
            {
                // The first ship-of-fools pick shows the intro win and then the card album round.
                if (_shipOfFoolsGame.IsIntro)
                { 
                    yield return _shipOfFoolsGame.CreateIntroWinMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));
                    yield return _shipOfFoolsGame.CreateAlbumRoundMessage();
                }
                else
                {
                    _shipOfFoolsGame.AddWinAmount(bonusMessage.levelAmount);
                    _shipOfFoolsGame.SetRescueResult(bonusMessage);

                    yield return _shipOfFoolsGame.CreateWinMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));

                    // On a big win, the collection opens before the big-win message.
                    if (_shipOfFoolsGame.LastPickResult == PickResult.BigWin)
                    {
                        yield return new RoundMessage(MessageResult.OpenCollection);
                        yield return _shipOfFoolsGame.CreateBigWinMessage(GetSelectionArgs(bonusMessage.userSelection));
                    }

                    if (GameState == BonusState.Closed)
                    {
                        var loseMessage = _shipOfFoolsGame.CreateLoseMessage(bonusMessage, GetSelectionArgs(bonusMessage.userSelection));

                        // Without a big win, the lose message goes out now. After a big win, the
                        // lose message, an empty round and the finish round are queued instead,
                        // and OnRoundReady sends them only once the state is closed, the video has
                        // stopped and the round index is FirstRoundIndex + 1.
                        if (_shipOfFoolsGame.LastPickResult != PickResult.BigWin)
                            yield return loseMessage;
                        else
                        {
                            _shipOfFoolsGame.CloseMessageQueue.Enqueue(loseMessage);
                            _shipOfFoolsGame.CloseMessageQueue.Enqueue(_shipOfFoolsGame.CreateEmptyMessage(1).First());
                            _shipOfFoolsGame.CloseMessageQueue.Enqueue(new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(bonusMessage)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to each round the engine reports as ready by checking the intro first and then
        /// the sub-games in a fixed order; only the first matching branch runs, so the intro wins
        /// over any active sub-game.
        /// </summary>
        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            MessageResult result = e.RoundContext.Result;

            //первый, второй и третий кадры поворота камеры.
            if (_intro.IsActive && _intro.IsVideoPlaying && e.RoundIndex > 0 && e.RoundIndex <= 3)
            {
                _intro.IsVideoPlaying = false;
                _intro.IsActive = false;
                MiniGameEngine.ProceedMessage(_activeGame.CreateFirstRoundMessage(), false);
            }
            else if (_meetTheCrewGame.IsActive && result == MessageResult.None && _meetTheCrewGame.VideoIndexes.Contains(e.RoundIndex))
            {
                _meetTheCrewGame.IsVideoPlaying = false;
                MiniGameEngine.ProceedMessage(_meetTheCrewGame.CreateNextRoundMessage(), false);
            }
            else if (_captainsTableGame.IsActive)
            {
                //стопаем видео, вывод "выбранной" тарелки для выбора.
                if (_captainsTableGame.IsVideoPlaying && result == MessageResult.None)
                {
                    _captainsTableGame.IsVideoPlaying = false;
                    MiniGameEngine.ProceedMessage(_captainsTableGame.CreateSwitchToPlatesMessage(), true);
                    MiniGameEngine.ProceedMessage(_captainsTableGame.CreateBlockSomeButtonsMessage(), false);
                }
                else
                {
                    //в остальных раундах блокируем кнопки для анимации без выбранной картинки.
                    if (e.RoundIndex == _captainsTableGame.FirstRoundIndex ||
                        e.RoundIndex == _captainsTableGame.FirstRoundIndex + 1)
                    {
                        if (result == MessageResult.None && _lastRoundMessage == null)
                            MiniGameEngine.ProceedMessage(_captainsTableGame.CreateBlockSomeButtonsMessage(), false);
                        //на последнем "обычном" раунде тарелок запускаем финальное видеосообщение.
                        else if (result == MessageResult.None && _lastRoundMessage != null)
                        {
                            MiniGameEngine.ProceedMessage(_captainsTableGame.CreateStopSoundMessage(), false);
                            MiniGameEngine.ProceedMessage(_lastRoundMessage, false);
                        }
                    }
                }

                //selection члена команды из CaptainTable не авто - блокируем уже нажатые кнопки.
                if (e.RoundIndex == _captainsTableGame.FirstRoundIndex &&
                    _captainsTableGame.CrewMemberButtonsPressed.Any() &&
                    result == MessageResult.None)
                {
                    // For each pressed crew index n, the object item_anim{n} under line0 is found,
                    // the first component of its first component is cast to Button, and the button
                    // is made untouchable; a null lookup or a failed cast skips only that button.
                    foreach (var crewMemberButton in _captainsTableGame.CrewMemberButtonsPressed)
                    {
                        try
                        {
                            var lineObject = MiniGameEngine.CurrentRound.Scene.FindById<SceneObject>("line0");
                            var blockObject = lineObject.FindById<SceneObject>(String.Format("item_anim{0}", crewMemberButton));
                            var clipObject = (SceneObject)(object)blockObject.Components.All[0];
                            var button = (Button)(object)clipObject.Components.All[0];

                            button.IsTouchable = false;
                        }
                        catch (NullReferenceException)
                        { }
                        catch (InvalidCastException)
                        { }
                    }
                }
            }
            else if (_shipOfFoolsGame.IsActive)
            {
                //стопаем видео, вывод колоды.
                if (_shipOfFoolsGame.IsVideoPlaying && MiniGameEngine.CurrentRoundIndex >= _shipOfFoolsGame.FirstVideoRoundIndex)
                {
                    _shipOfFoolsGame.IsVideoPlaying = false;
                    MiniGameEngine.ProceedMessage(_shipOfFoolsGame.CreateAlbumRoundMessage(), true);
                }
                //после того, как нам закрыли коллекцию карт, выворачиваем оставшиеся лузы.
                if (GameState == BonusState.Closed && !_shipOfFoolsGame.IsVideoPlaying && MiniGameEngine.CurrentRoundIndex == _shipOfFoolsGame.FirstRoundIndex + 1)
                {
                    while (_shipOfFoolsGame.CloseMessageQueue.Count > 0)
                        MiniGameEngine.ProceedMessage(_shipOfFoolsGame.CloseMessageQueue.Dequeue(), false);
                }
            }
        }

        /// <summary>
        /// Filters taps before the base selection logic: taps during a video skip it, and taps on
        /// buttons already used in the current phase are dropped.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            int selection = e.Index;

            //Позволяет сократить время выполнения первого раунда, перемотав видео.
            if (_intro.IsActive)
            {
                // With the intro idle, the tap is the game choice and goes to the server; with the
                // intro video playing, the tap skips straight to the active game's first round.
                if (!_intro.IsVideoPlaying)
                    SendStartGameRequest(selection);
                else
                {
                    _intro.IsActive = false;
                    MiniGameEngine.ProceedMessage(_activeGame.CreateFirstRoundMessage(), true);
                }
            }
            else if (_activeGame is MeetTheCrewGame)
            {
                if (_meetTheCrewGame.IsVideoPlaying)
                {
                    _meetTheCrewGame.IsVideoPlaying = false;
                    MiniGameEngine.ProceedMessage(_meetTheCrewGame.CreateNextRoundMessage(), true);
                }
                else
                    base.OnUserSelection(sender, e);
            }
            else if (_activeGame is CaptainsTableGame)
            {
                if (_captainsTableGame.IsVideoPlaying)
                {
                    _captainsTableGame.IsVideoPlaying = false;
                    MiniGameEngine.ProceedMessage(_captainsTableGame.CreateSwitchToPlatesMessage(), true);
                }
                //блокируем кнопки, пока не вывелось видео или не вывелась "выбранная" в видеосообщении тарелка.
                else if (_captainsTableGame.IsChooseCrewMember && !_captainsTableGame.CrewMemberButtonsPressed.Contains(selection) ||
                    !_captainsTableGame.IsChooseCrewMember && !_captainsTableGame.PlateButtonsPressed.Contains(selection))
                {
                    MiniGameEngine.ProceedMessage(_captainsTableGame.CreateBlockAllButtonsMessage(), false);
                    base.OnUserSelection(sender, e);
                }
            }
            else
            {
                // Ship-of-fools taps at or past FirstVideoRoundIndex while the video plays skip to
                // the album round.
                if (_activeGame is ShipOfFoolsGame && _shipOfFoolsGame.IsVideoPlaying && MiniGameEngine.CurrentRoundIndex >= _shipOfFoolsGame.FirstVideoRoundIndex)
                {
                    _shipOfFoolsGame.IsVideoPlaying = false;
                    MiniGameEngine.ProceedMessage(_shipOfFoolsGame.CreateAlbumRoundMessage(), true);
                }
                else if (_activeGame is ShipOfFoolsGame && (_shipOfFoolsGame.IsButtonClicked(e.Index) || _shipOfFoolsGame.IsVideoPlaying && _shipOfFoolsGame.FirstVideoRoundIndex > MiniGameEngine.CurrentRoundIndex))
                    return;
                else
                    base.OnUserSelection(sender, e);
            }
        }

        /// <summary>
        /// Maps id 0 to the captains table, 1 to meet the crew and 2 to ship of fools, and throws
        /// for anything else. It clears IsActive on the other two games, sets the chosen game's
        /// first round index, then activates it with the given multiplier and a reset pick result.
        /// </summary>
        private void SwitchGames(int gameId, int fsMultiplier)
        {
            switch (gameId)
            {
                case 0:
                    _activeGame = _captainsTableGame;
                    _meetTheCrewGame.IsActive = false;
                    _shipOfFoolsGame.IsActive = false;

                    _captainsTableGame.FirstRoundIndex = 15;
                    // The captains table starts in the crew-member phase, which
                    // ConvertResponceToMessage and OnUserSelection test before the plate phase.
                    _captainsTableGame.IsChooseCrewMember = true;
                    break;
                case 1:
                    _activeGame = _meetTheCrewGame;
                    _captainsTableGame.IsActive = false;
                    _shipOfFoolsGame.IsActive = false;

                    _meetTheCrewGame.FirstRoundIndex = 4;
                    break;
                case 2:
                    _activeGame = _shipOfFoolsGame;
                    _captainsTableGame.IsActive = false;
                    _meetTheCrewGame.IsActive = false;

                    _shipOfFoolsGame.FirstRoundIndex = 21;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Game Id");
            }

            _activeGame.IsActive = true;
            _activeGame.FreeSpinMultiplier = fsMultiplier;
            _activeGame.LastPickResult = PickResult.None;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sends the start request with the tapped index; a null response changes nothing, so the
        /// intro stays waiting for a choice.
        /// </summary>
        private async void SendStartGameRequest(int selection)
        {
            var response = await GameApi.StartBonusGameRequest(selection);

            if (response != null)
                OnStartGameResponse(response, selection);
        }

        /// <summary>
        /// Maps the tap through the response values to a game id (values [1, 2, 0] with selection 2
        /// give id 0). It then sends the selection round, activates that sub-game and sends its
        /// video. SwitchGames runs before the video message so that _activeGame is set when the
        /// video ends or is skipped.
        /// </summary>
        private void OnStartGameResponse(CommonResponse response, int selection)
        {
            _gameIds = response.values.ToList();
            _gameId = _gameIds[selection];

            MiniGameEngine.ProceedMessage(_intro.CreateSelectGameMessage(_gameIds, GetSelectionArgs(selection)), false);

            SwitchGames(_gameId, _freeSpinMultiplier);

            MiniGameEngine.ProceedMessage(_intro.CreateShowVideoMessage(_gameId), false);
        }

        #endregion
    }
}
