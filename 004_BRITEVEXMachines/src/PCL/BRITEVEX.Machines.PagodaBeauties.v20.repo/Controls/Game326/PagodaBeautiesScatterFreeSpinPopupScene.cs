/*
 * Reveal scene for a four-button pick. It shows the chosen button's win state, waits 2400 ms, then
 * dims every other button with that button's own feature id. It waits a further 2800 ms before
 * ending the scatter, about 5.2 seconds in all.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using System.Threading.Tasks;
    using Components.ScatterMinigame.FreeSpins;
    using Evtero;
    using Evtero.Ext;
    using Networking.Model;

    internal class PagodaBeautiesScatterFreeSpinPopupScene : AbstractScatterPopupScene
    {
        private const int ButtonsCount = 4;

        /// <summary>
        /// The four buttons are found by the name pattern item_{0}.
        /// </summary>
        public PagodaBeautiesScatterFreeSpinPopupScene() : base(ButtonsCount, "item_{0}")
        {
        }

        public override async Task ShowResultAsync(int index, ScatterFeature[] resultIDs)
        {
            await ShowWinAsync(index, resultIDs[index].Id);

            // resultIDs is read by button index, so it needs at least Buttons.Length entries.
            for (var i = 0; i < Buttons.Length; i++)
            {
                if (i != index)
                {
                    // Each unpicked button shows its own feature; for example, feature id 3 posts
                    // win_dim_3.
                    ShowDim(i, resultIDs[i].Id);
                }
            }

            await GameTimer.Wait(2800);
            EndScatter();
        }

        private async Task ShowWinAsync(int index, int id)
        {
            Buttons[index].PostStateMachineEvent(string.Format("win_{0}", id));

            await GameTimer.Wait(2400);
        }

        private void ShowDim(int index, int id)
        {
            Buttons[index].PostStateMachineEvent(string.Format("win_dim_{0}", id));
        }
    }
}
