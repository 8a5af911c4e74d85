/*
 * Base for pick rounds built on a button array: subclasses fill Items and Sound and supply
 * selection and result animations, while restored picks are disabled and the pick sound played
 * here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    abstract class FrameRound : SlidableRound
    {
        protected AbstractButton[] Items;

        /// <summary>
        /// Only this class reads Sound, so a subclass must assign it before PlayPickSound runs.
        /// </summary>
        protected SceneObject Sound { private get; set; }

        public abstract Selection GetSelection();

        public abstract SceneObject GetWinHolder(SceneObject item);

        public void BlockRestored(IEnumerable<int> indexes)
        {
            foreach (var index in indexes)
                Items[index].IsTouchable = false;
        }

        public abstract void Restore(IEnumerable<int> icons, IEnumerable<int> values);

        public abstract Task ShowLoseResult(SceneObject item, int value);

        public abstract Task ShowWinResult(SceneObject item, int value);

        public abstract Task ShowKeyResult(SceneObject item, int value);

        public abstract Task DimButtons(int[] values);

        protected void PlayPickSound()
        {
            // Going to default first makes every pick request a change into win, even when Sound
            // was already left there.
            Sound.ToState("default");
            Sound.ToState("win");
        }
    }
}
