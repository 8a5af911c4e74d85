/*
 * Switches which SlidableRound is shown in a FrameContainer and keeps the container's witch and
 * start instruction in step with that round's Index. Present or PresentFrame shows a round at
 * once. PresentNext plays an animated change from the current round to the next. _curentFrame is
 * the only state: each call reads it as the round being left and then replaces it.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.MiniGame317.Presenters;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    class FramePresenter
    {
        private readonly FrameContainer _frameContainer;
        private SlidableRound _curentFrame;

        public FramePresenter(FrameContainer frameContainer, SlidableRound startFrame)
        {
            _frameContainer = frameContainer;
            _curentFrame = startFrame;
        }

        public void Present()
        {
            PresentFrame(_curentFrame);
        }

        /// <summary>
        /// Makes the switch with no animation and resets the round with ToDefault, so it suits the
        /// first display or a restore.
        /// </summary>
        public void PresentFrame(SlidableRound frame)
        {
            _frameContainer.SetFrame(frame);
            _frameContainer.SetWitch(frame.Index);
            _frameContainer.SetStartInstraction(frame.Index);
            frame.ToDefault();
            _curentFrame = frame;
        }

        public async Task PresentNext(SlidableRound nextFrame, bool isWin = false)
        {

            _frameContainer.AnimateWitch(_curentFrame.Index, isWin);
            // The outgoing instruction is addressed by the next round's Index minus one, e.g. 1
            // when moving to PotionRound, whose Index is 2.
            await _frameContainer.ShowOutInstraction(nextFrame.Index - 1);
            _frameContainer.PlayTransitionSound();
            await _curentFrame.ToHide();
            _frameContainer.SetFrame(nextFrame);
            // _curentFrame still holds the old round here, so ToShow gets the Index of the round
            // being left; it is reassigned only on the last line.
            await nextFrame.ToShow(_curentFrame.Index);
            _frameContainer.SetWitch(nextFrame.Index);
            _frameContainer.SetStartInstraction(nextFrame.Index);
            _curentFrame = nextFrame;

        }

    }
}
