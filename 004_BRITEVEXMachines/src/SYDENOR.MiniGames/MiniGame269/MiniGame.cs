/*
 * Runs a book-choosing bonus game. A books round returns a book index, and the matching tale round
 * from _talesBuilder then plays until it returns a TaleGameState. The game goes back to the books
 * round while that state is the enum default or Start. A fresh start preloads the top panel, the
 * books round and the intro popup. A restore preloads only the top panel and the round named by
 * the restore data, then replays the chosen books into the books round when that round is next
 * built. Round switches go through SetNextRound, which swaps the round held by the shared top
 * panel, and the game ends with a finish popup unless a replay is available.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Infra;
    using Core;
    using Helpers;
    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    using Rounds;
    using Shared;
    using Evtero;
    using Evtero.Ext;

    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Index of the final tale in _talesBuilder. Choosing it skips the hole transition and
        /// plays the round's anim_round state instead.
        /// </summary>
        private const int LastTaleIndex = 4;
        private const string LastTale_AnimState = "anim_round";
        private const string LastTale_StaticState = "static_round";

        private BooksRound _booksRound;
        private StartPopup _startPopup;
        private TopPanel _topPanel;
        private TaleRoundBase _currentTaleRound;

        private MachineScreenController _screenController;

        /// <summary>
        /// Books chosen before a restore, replayed once into the next books round.
        /// _needRestoreBooks marks that replay as pending, and _skipLastBook is passed along with
        /// it.
        /// </summary>
        private readonly List<int> _restoredBooks = new List<int>(LastTaleIndex);
        private bool _needRestoreBooks;
        private bool _skipLastBook;

        /// <summary>
        /// Factories for the tale rounds, indexed by the book index the books round returns. Index
        /// 4 (LastTaleIndex) builds PrincessRound.
        /// </summary>
        private readonly Func<TaleRoundBase>[] _talesBuilder =
        {
            () => new WolfRound(),
            () => new WitchRound(),
            () => new PrinceRound(),
            () => new CarriageRound(),
            () => new PrincessRound()
        };

        public MiniGame(MachineScreenController screenController)
        {
            _screenController = screenController;
        }

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var dto = Processor.ProcessRestore(new RestoreConverter());

            await RestoreRound(dto);
        }

        public override async Task OnStartPreload()
        {
            _topPanel = await Engine.BuildSceneAsync(() => new TopPanel());
            _booksRound = await Engine.BuildSceneAsync(() => new BooksRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup(_screenController));
        }

        public override async Task OnRestorePreload()
        {
            _topPanel = await Engine.BuildSceneAsync(() => new TopPanel());

            // A negative TaleRoundIndex means the restore lands in the books round. Otherwise only
            // the tale at that index is built, and _booksRound stays null until the loop builds
            // it.
            var dto = Processor.ProcessRestore(new RestoreConverter());

            if (dto.TaleRoundIndex >= 0)
                _currentTaleRound = await Engine.BuildSceneAsync(_talesBuilder[dto.TaleRoundIndex]);
            else
                _booksRound = await Engine.BuildSceneAsync(() => new BooksRound());
        }

        private async Task IntroRound()
        {
            _topPanel.SetRound(_booksRound);

            Engine.SetAsCurrentScene(_topPanel.Scene, true);

            await ShowIntroPopup();

            await BooksRound();
        }

        private async Task RestoreRound(RestoreDto dto)
        {
            var gameState = TaleGameState.Start;

            _topPanel.SetTotalWin(dto.TotalWin);

            // For example, TaleRoundIndex 2 with SelectedBooks [0, 2] queues both books with
            // _skipLastBook true, to be replayed when the books round is rebuilt after tale 2.
            // Index -1 queues them with _skipLastBook false. The last tale queues nothing and is
            // set straight to its static state.
            if (dto.TaleRoundIndex < LastTaleIndex)
            {
                _restoredBooks.AddRange(dto.SelectedBooks);
                _needRestoreBooks = true;
                _skipLastBook = dto.TaleRoundIndex >= 0;
            }
            else
            {
                _currentTaleRound.Scene.ToState(LastTale_StaticState);
            }

            if (dto.TaleRoundIndex >= 0)
            {
                _topPanel.SetRound(_currentTaleRound);
                Engine.SetAsCurrentScene(_topPanel.Scene, true);

                _currentTaleRound.TurnOnBackgroundMusic();
                gameState = await _currentTaleRound.WaitForResult(Processor);
            }
            else
            {
                // Here the books round already exists, so the queued books are applied now rather
                // than in GetBookIndex.
                RestoreBooksIfNeeded(_booksRound);
                _topPanel.SetRound(_booksRound);
                Engine.SetAsCurrentScene(_topPanel.Scene, true);

                _booksRound.TurnOnBackgroundMusic();
            }

            // The restored tale's result decides whether the loop returns to the books round or
            // goes straight to the finish popup.
            await BooksRound(gameState);
        }

        private async Task ShowIntroPopup()
        {
            Engine.AddAsPopup(_startPopup.Scene, true, false);
            await _startPopup.WaitForResult();

            // Not awaited, so the books round starts taking input while the popup fades out. The
            // books music starts only after the fade.
            FadeOutAndClosePopup();
        }

        private async void FadeOutAndClosePopup()
        {
            await _startPopup.FadeOutAsync();

            Engine.RemovePopup();
            _startPopup.Dispose();
            _booksRound.TurnOnBackgroundMusic();
        }

        private async Task BooksRound(TaleGameState gameState = TaleGameState.Start)
        {
            // Used only if the loop body never runs, as when a restored tale has already finished.
            // With no restored books it is 0.
            int bookIndex = _restoredBooks.LastOrDefault();

            while (gameState == default(TaleGameState) || gameState == TaleGameState.Start)
            {
                // Start means the books round on screen is current and is reused as is. The
                // default state comes from a finished tale, so the books round is switched back in
                // first.
                var isRoundLoaded = gameState == TaleGameState.Start;

                bookIndex = await GetBookIndex(isRoundLoaded);

                if (bookIndex == LastTaleIndex)
                    gameState = await PlayLastTaleRound();
                else
                    gameState = await PlayTaleRoundByIndex(bookIndex);
            }

            _currentTaleRound?.TurnOffBackgroundMusic();

            await FinishPopup(gameState, bookIndex);
        }

        private async Task<int> GetBookIndex(bool isRoundLoaded)
        {
            if (!isRoundLoaded)
            {
                // Reuses the held books round object if there is one, otherwise builds a new one.
                // Queued restored books are applied before it is shown.
                _booksRound = await SetNextRound(_currentTaleRound, () => _booksRound ?? new BooksRound(),
                    RestoreBooksIfNeeded);

                _booksRound.TurnOnBackgroundMusic();

                // The opening animation plays only when a tale round has been shown before.
                if (_currentTaleRound != null)
                    await _booksRound.StartAnimationAsync();
            }

            var bookIndex = await _booksRound.WaitForResult(Processor);

            return bookIndex;
        }

        private void RestoreBooksIfNeeded(BooksRound booksRound)
        {
            if (_needRestoreBooks)
            {
                booksRound.OnRestore(_restoredBooks, _skipLastBook);
                // Cleared so the replay happens only once per restore.
                _needRestoreBooks = false;
            }
        }

        private async Task<TaleGameState> PlayTaleRoundByIndex(int bookIndex)
        {
            _booksRound.TurnOffBackgroundMusic();
            _currentTaleRound = await SetNextRound(_booksRound, _talesBuilder[bookIndex], null);
            _currentTaleRound.TurnOnBackgroundMusic();

            return await _currentTaleRound.WaitForResult(Processor);
        }

        private async Task<TaleGameState> PlayLastTaleRound()
        {
            _booksRound.TurnOffBackgroundMusic();

            // The last tale does not go through SetNextRound. It is built at draw order 0 and
            // given to the top panel with SetCurrentRound while the books scene is still a child
            // there. The books scene is removed and disposed only after anim_round finishes.
            _currentTaleRound = await Engine.BuildSceneAsync(_talesBuilder[LastTaleIndex]);
            _currentTaleRound.Scene.DrawOrder = 0;

            _topPanel.SetCurrentRound(_currentTaleRound);

            _currentTaleRound.TurnOnBackgroundMusic();

            await _currentTaleRound.Scene.ToStateAsync(LastTale_AnimState);

            _topPanel.Scene.RemoveChild(_booksRound.Scene);
            _booksRound.Dispose();

            return await _currentTaleRound.WaitForResult(Processor);
        }

        private async Task<TNew> SetNextRound<TCurrent, TNew>(TCurrent currentRound, Func<TNew> nextRoundAction,
            Action<TNew> action = null)
            where TNew : SceneBase, ITaleRound
            where TCurrent : SceneBase, ITaleRound
        {
            // Builds the next round and runs the optional setup action on it. Only when it is a
            // different object, HoleOut plays before the top panel switches and HoleIn after. The
            // current round is disposed in either case.
            var nextRound = await Engine.BuildSceneAsync(nextRoundAction);

            action?.Invoke(nextRound);

            if (currentRound != null)
            {
                if (!ReferenceEquals(currentRound, nextRound))
                {
                    await _topPanel.HoleOut();
                }

                currentRound.Dispose();
            }

            _topPanel.SetRound(nextRound);

            if (currentRound != null && !ReferenceEquals(currentRound, nextRound))
            {
                await _topPanel.HoleIn();
            }

            return nextRound;
        }

        protected override string GetFormula()
        {
            // Gives text of the form amount X totalbet = total win, from Processor.LastResponse.
            return $"{Processor.LastResponse.amount.ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
        }

        private async Task FinishPopup(TaleGameState gameState, int bookIndex)
        {
            // When a replay is available, no finish popup is shown and no result is set here.
            var replayAvailable = await IsReplayAvailable();

            if (!replayAvailable)
            {
                var scene = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(),
                    gameState == TaleGameState.BigWin, bookIndex == LastTaleIndex));

                // The using block disposes the popup after its choice is passed to ResultSource.
                using (var popup = scene)
                {
                    Engine.AddAsPopup(popup.Scene, true, true);
                    var rep = await popup.WaitForResult();

                    ResultSource.SetResult(new Result(rep));
                }
            }

            // The rounds and the top panel are disposed whether or not the popup was shown.
            // _booksRound can be null here after a restore into a tale that finished at once.
            _currentTaleRound.Dispose();
            _booksRound?.Dispose();
            _topPanel.Dispose();
        }
    }
}
