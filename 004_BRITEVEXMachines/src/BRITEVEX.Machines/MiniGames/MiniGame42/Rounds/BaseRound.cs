/*
 * Runs one pick round over five buttons and their text labels. It waits for a pick and passes it
 * through the processor with a RoundConverter. It then shows the outcome on the picked button,
 * every label, the sounds and the shared Panel, and returns whether the round was won. Subclasses
 * only supply the scene path.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    abstract class BaseRound : SceneBase
    {
        private SelectionItem[] _items;
        private SceneObject[] _texts;

        private SceneObject _bgSound;
        private SceneObject _winSound;
        private SceneObject _loseSound;

        /// <summary>
        /// Set by Panel.SetRound, and WaitForResult calls SetWin on it, so it must be assigned
        /// before a round is played.
        /// </summary>
        public Panel Panel;

        protected override void OnInitialize()
        {
            // The buttons and the texts are looked up with the same numbered pattern and count, so
            // index i of _items and _texts is the same slot, which the SelectedIndex lookup below
            // relies on.
            _items = Scene.Select<AbstractButton>("item_{0}", 5)
                .Select(b => new SelectionItem(b)).ToArray();

            _texts = Scene.Select<SceneObject>("text_{0}", 5).ToArray();

            _bgSound = Scene.ById("bg_sound");
            _winSound = Scene.ById("win_sound");
            _loseSound = Scene.ById("lose_sound");
        }

        public async Task<bool> WaitForResult(Processor processor)
        {
            //Generate dto
            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new RoundConverter();

            var selectionResult = await selection.SelectionResult();

            //Stop selection
            selection.Unsubscribe();

            //Generate dto from selection and send request
            var dto = await processor.Process(selectionResult, converter);

            //Show other icons
            for (int i = 0; i < _texts.Length; i++)
            {
                // dto.Icons needs at least as many entries as _texts, or this indexing throws.
                _texts[i].ChangeText(dto.Icons[i]);
            }

            //Show button state
            selectionResult.SelectedObject.ToState(dto.IsWin ? "win" : "lose");

            //Play result sound
            var sound = dto.IsWin ? _winSound : _loseSound;
            sound.ToState("play");

            //Show text state
            _texts[selectionResult.SelectedIndex].ToState(dto.IsWin ? "win" : "lose");

            // The panel total changes only after this pause, so the result states play before the
            // win is added.
            await Scene.WaitAsync(2500f);

            //Update panel
            Panel.SetWin(dto.TotalWin);

            //Lock items
            var icons = dto.Icons.Select(x => FastString.Make(x > 0 ? "win_dim" : "lose_dim"))
                .ToArray();

            // Each icon value above zero dims its slot as a win, and any other value dims it as a
            // loss. For example, icons [0, 4, 0, 0, 2] give lose_dim, win_dim, lose_dim, lose_dim,
            // win_dim for both buttons and texts.
            _items.Select(p => p.Item).ToState(icons, "up");
            _texts.ToState(icons, "default");

            await Scene.WaitAsync(3000f);
            
            return dto.IsWin;
        }

        public void MusicOff()
        {
            _bgSound.ToStateAsync("off");
        }
    }
}
