/*
 * Base for rounds that animate in and out, can be reset at once and report an Index.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    abstract class SlidableRound : SceneBase
    {
        public abstract Task ToShow(int fromIndex);

        public abstract Task ToHide();

        public abstract void ToDefault();

        public abstract int Index { get; }
    }
}
