/*
 * Runs a book-picking round with four regular books and one mega book, each wrapped as a selection
 * item. The player picks an unused regular book, and once all four are taken the mega book is
 * picked automatically. WaitForResult sends the pick through a Processor, records the returned
 * index and plays the choice animation. StartAnimationAsync then plays the unlock sequence for the
 * last recorded regular book. OnRestore refills the shared _selectedBooks list from saved picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class BooksRound : SceneBase, ITaleRound
    {
        private const string Scene_AnimState = "anim_down";
        private const int FlyDuration = 2000;

        /// <summary>
        /// Indices into _books of the books already chosen, in pick order; capacity 5 covers the
        /// four regular books plus the mega book.
        /// </summary>
        private readonly List<int> _selectedBooks = new List<int>(5);
        private SelectionItem[] _books;
        private SelectionItem _megaBook;

        private SceneObject _itemSounds;

        protected override string ScenePath => "bonus/round0/scene.object";

        public TopPanel TopPanel { get; set; }

        SceneObject ITaleRound.Scene => Scene;

        protected override void OnInitialize()
        {
            var usualBooks = Scene.Select<AbstractButton>("item_{0}", 4)
                .Select(b => new SelectionItem(b));

            _megaBook = new SelectionItem(Scene.ById<AbstractButton>("item_4"));
            // Order matters here: the regular books come first and the mega book last, because
            // EnableAvailableBooks only walks indices 0 to 3, and the mega book's index is found
            // with Array.IndexOf.
            _books = usualBooks.Union(new[] { _megaBook }).ToArray();

            _itemSounds = Scene.ById("item_sound");
        }

        /// <summary>
        /// The mega book starts untouchable and EnableAvailableBooks never enables it; it is only
        /// reached by the automatic pick in WaitForResult.
        /// </summary>
        protected override void Init() => _megaBook.Item.IsTouchable = false;

        public void OnRestore(List<int> selectedBooks, bool skipLastBook)
        {
            _selectedBooks.AddRange(selectedBooks);

            for (var i = 0; i < _selectedBooks.Count; i++)
            {
                var bookIndex = _selectedBooks[i];

                _books[bookIndex].Item.IsTouchable = false;

                // With skipLastBook, the last restored book is made untouchable but keeps its
                // current visuals instead of being set to its end, light-off and no-belt states.
                if (skipLastBook && i == _selectedBooks.Count - 1)
                {
                    continue;
                }

                Scene.ById(string.Format("light_{0}", bookIndex)).ToState("off");
                Scene.ById(string.Format("light_particles_{0}", bookIndex)).ToState("off");
                Scene.ById(string.Format("belt_{0}", bookIndex)).ToState("no_belt");

                _books[bookIndex].Item.ToState("end");
            }
        }

        public void TurnOnBackgroundMusic() => Scene.ById("bg_music").ToState("play_sound");

        public void TurnOffBackgroundMusic() => Scene.ById("bg_music").ToState("stop");

        public async Task<int> WaitForResult(Processor processor)
        {
            var books = _books.Select(b => b.Item);
            var selection = new Selection(books);
            var converter = new BookConverter();

            EnableAvailableBooks();

            SelectionResult selectionResult;
            // After four picks, for example _selectedBooks = [2, 0, 3, 1], no input is awaited and
            // the mega book's index is submitted directly.
            if (_selectedBooks.Count == 4)
            {
                selectionResult = new SelectionResult { SelectedIndex = Array.IndexOf(_books, _megaBook) };
            }
            else
            {
                selectionResult = await selection.SelectionResult();
            }

            SetTouchable(_books.Select(b => b.Item), false);

            // The index returned by the processor, not the clicked index, decides which book is
            // recorded and animated.
            var bookDto = await processor.Process(selectionResult, converter);

            _selectedBooks.Add(bookDto.BookIndex);

            await StartChoiceBookAnimation(bookDto);

            return bookDto.BookIndex;
        }

        private void SetTouchable(IEnumerable<SceneObject> items, bool isTouchable)
        {
            foreach (var item in items)
            {
                item.IsTouchable = isTouchable;
            }
        }

        private async Task StartChoiceBookAnimation(BookDto bookDto)
        {
            _itemSounds.ToState("select_book");

            var book = _books[bookDto.BookIndex];

            // Regular books play a single anim state, while the mega book first moves the whole
            // scene to anim_down and then opens.
            if (book != _megaBook)
            {
                await book.ChangeStateAsync("anim");
                return;
            }

            await Scene.ToStateAsync(Scene_AnimState);
            await book.ChangeStateAsync("open");
        }

        public async Task StartAnimationAsync()
        {
            if (!_selectedBooks.Any())
            {
                return;
            }

            var bookIndex = _selectedBooks.Last();

            // The unlock sequence runs only for regular books; nothing happens when the last pick
            // was the mega book.
            if (bookIndex == Array.IndexOf(_books, _megaBook))
            {
                return;
            }

            await _books[bookIndex].ChangeStateAsync("end");

            Scene.ById(string.Format("light_{0}", bookIndex)).ToState("anim_out");
            Scene.ById(string.Format("light_particles_{0}", bookIndex)).ToState("anim_out");

            TopPanel.ResetParticles();
            TopPanel.Particles.ToState("anim");

            var belt = Scene.ById(string.Format("belt_{0}", bookIndex));
            await ActionHelpers.MoveAsync(TopPanel.Particles, belt, FlyDuration, _books[bookIndex].Item);

            TopPanel.Particles.ToState("default");
            _itemSounds.ToState("lock_open");
            Scene.ById(string.Format("belt_{0}", bookIndex)).ToState("anim");

            // Awaiting the belt_video state named after the index, for example belt_2, makes this
            // method finish only when that state change completes.
            await Scene.ById("belt_video").ToStateAsync(string.Format("belt_{0}", bookIndex));
        }

        private void EnableAvailableBooks()
        {
            for (var i = 0; i < 4; i++)
            {
                _books[i].Item.IsTouchable = !_selectedBooks.Contains(i);
            }
        }
    }
}
