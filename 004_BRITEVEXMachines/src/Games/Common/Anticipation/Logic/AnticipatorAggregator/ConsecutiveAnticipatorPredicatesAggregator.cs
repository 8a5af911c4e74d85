namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    ///     Агрегатор предикатов для определения антиципации(учитывает наличие последовательных
    ///     иконok на других барабанах)
    /// </summary>
    internal class ConsecutiveAnticipatorPredicatesAggregator : AnticipatorPredicatesAggregator
    {
        private readonly int _minIconsCountPerReelForAnticipation;

        public ConsecutiveAnticipatorPredicatesAggregator(int minIconsCountPerReelForAnticipation = 1)
        {
            _minIconsCountPerReelForAnticipation = minIconsCountPerReelForAnticipation;
        }

        public override int GetIconsIdAmountUpToReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            // иконок антиципаци нет   на всех предыдущих барабанах -> для данного барабана нам не нужно сбирать данные
            if (!HasAntipatorIconsOnAllPreviousReels(context, reelIndex, context.Config.TargetIconIds))
            {
                return 0;
            }

            return base.GetIconsIdAmountUpToReel(context, gameFieldIndex, reelIndex);
        }

        public override bool IsPossibleToActivateAnticipationOnNextReels(
            AnticipatorPredicatesAggregatorContext context,
            int gameFieldIndex,
            int reelIndex,
            int iconsAmountInStoppedReels,
            int possibleIconsAmountInRestReels)
        {
            return base.IsPossibleToActivateAnticipationOnNextReels(context, gameFieldIndex, reelIndex, iconsAmountInStoppedReels, possibleIconsAmountInRestReels)
                   && HasAntipatorIconsOnAllPreviousReels(context, reelIndex, context.Config.TargetIconIds);
        }

        public override bool IsEnableAnticipationOnCurrentReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            return base.IsEnableAnticipationOnCurrentReel(context, gameFieldIndex, reelIndex)
                   && HasAntipatorIconsOnAllPreviousReels(context, reelIndex, context.Config.TargetIconIds);
        }

        /// <summary>
        ///     Проверка наличия нужный(согласно конфигу) иконок на рилах до данного
        /// </summary>
        /// <param name="context">Контекст хранящий данные</param>
        /// <param name="reelIndex">Индекс рила для которого осуществляеться проверка</param>
        /// <param name="iconIds">Список id иконок</param>
        /// <returns>true/false - обнаруженно/не обнаруженно</returns>
        protected virtual bool HasAntipatorIconsOnAllPreviousReels(AnticipatorPredicatesAggregatorContext context, int reelIndex, ICollection<int> iconIds)
        {
            for (int i = 0; i < reelIndex; ++i)
            {
                int index = i;
                if (context.SpinContext.Icons.Where(icon => icon.ReelIndex == index && iconIds.Contains(icon.IconId)).Count() < _minIconsCountPerReelForAnticipation)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
