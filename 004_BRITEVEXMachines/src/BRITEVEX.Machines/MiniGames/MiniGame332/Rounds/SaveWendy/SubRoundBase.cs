/*
 * Supplies the shared flow of a Wendy pick round: WaitForResult shows popups, waits for one item
 * to be picked, hides the popups, sends the pick to the processor and hands the resulting WinDto
 * to the subclass's Finish. The popup helpers share the _popupsShown flag so that hiding can cut
 * the show sequence short.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    public abstract class SubRoundBase : WendyRoundBase
    {
        private const int PopupsCount = 2;

        private bool _popupsShown;
        protected SelectionItem[] Items;

        public override async Task<WendyGameState> WaitForResult(Processor processor)
        {
            ShowPopups();
            // Items must already be set, for example by OnInitialize, because the selection is
            // built from their scene objects.
            var selection = new Selection(Items.Select(b => b.Item));
            var converter = new WinConverter();
            var result = await selection.SelectionResult();
            // Unsubscribing right after the first pick keeps later clicks from reaching the
            // finished selection.
            selection.Unsubscribe();
            HidePopups();

            var dto = await processor.Process(result, converter);

            await Finish(dto);
            return dto.State;
        }

        protected abstract void HidePopups();
        protected abstract void ShowPopups();

        protected abstract Task Finish(WinDto dto);

        /// <summary>
        /// Callers do not await this: the loop plays popups 0 and 1 in order, 100 ms apart, and
        /// stops early once HidePopups has set the flag.
        /// </summary>
        protected async void ShowPopups(string popupKey, string popupStatePattern, string soundKey,
            string soundStatePattern)
        {
            _popupsShown = false;
            for (int i = 0; i < PopupsCount; i++)
            {
                if (_popupsShown)
                {
                    break;
                }

                Scene.ById(soundKey).ToState(string.Format(soundStatePattern, i));
                await Scene.ById(popupKey).ToStateAsync(string.Format(popupStatePattern, i));
                await Scene.WaitAsync(100);
            }

            _popupsShown = true;
        }

        protected void HidePopups(string popupKey, string popupStatePattern, string popupOffStatePattern,
            string soundKey, string soundOffStatePattern)
        {
            // The flag is true once the show loop has ended or a hide has already run, so this
            // acts only while popups are still cycling.
            if (_popupsShown)
            {
                return;
            }

            _popupsShown = true;
            var popup = Scene.ById(popupKey);
            for (var i = 0; i < PopupsCount; i++)
            {
                if (popup.StateMachine == null)
                {
                    continue;
                }

                if (popup.StateMachine.ActiveStates.Any(s => s.Id == string.Format(popupStatePattern, i)))
                {
                    Scene.ById(soundKey).ToState(soundOffStatePattern);
                    Scene.ById(popupKey).ToStateAsync(string.Format(popupOffStatePattern, i));
                }
            }
        }
    }
}
