namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public enum JackpotAnimationState
    {
        /// <summary>
        /// Показать группу иконок джекпота
        /// </summary>
        Show,

        /// <summary>
        /// Скрыть группу иконок джекпота
        /// </summary>
        Hide,

        /// <summary>
        /// Восстановить положение, масштаб и прозрачность группы иконок до показа анимации 
        /// </summary>
        Restore,

        /// <summary>
        /// Удалить группу иконок джекпота
        /// </summary>
        Remove
    }
}
