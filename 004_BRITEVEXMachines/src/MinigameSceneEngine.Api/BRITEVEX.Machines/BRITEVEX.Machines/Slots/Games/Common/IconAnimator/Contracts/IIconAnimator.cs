using BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Dtos;

namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Contracts
{
    public interface IIconAnimator
    {
        /// <summary>
        /// анимирует все иконки на барабане <param name="reelIndex">
        /// </param></summary>
        IconAnimationToken StartIconAnimation(int reelIndex, params int[] iconIndexes);

        /// <summary>
        /// останавливает анимацию всех иконок на барабане
        /// </summary>
        void StopIconAnimation(int reelIndex);

        /// <summary>
        /// останавливает анимацию конкретных иконок на барабане
        /// </summary>
        void StopIconAnimation(int reelIndex, params int[] iconIndexes);
    }
}
