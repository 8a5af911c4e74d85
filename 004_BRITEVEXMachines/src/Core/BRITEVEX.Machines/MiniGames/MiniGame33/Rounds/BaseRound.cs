/*
 * Abstract round scene with empty Start, End and SetBandType hooks that subclasses may override,
 * plus required result-waiting and restore-from-saved-rounds methods.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    using System.Threading.Tasks;

    using BRITEVEX.Machines.MiniGames.Infra;

    using NewMinigameEngine.Core;

    public abstract class BaseRound : SceneBase
    {
        /// <summary>
        /// Empty by default, so a round that needs no setup can skip overriding.
        /// </summary>
        public virtual void Start()
        {
        }

        public virtual void End()
        {
        }

        public virtual void SetBandType(BandType roundType)
        {
        }

        public abstract Task<object> WaitForResult(Processor processor, int multiplier = 1);

        public abstract Task OnRestore(RoundDto[] bandDto, int multiplier = 1);

    }
}
