namespace BRITEVEX.Profile.API.Events.Params
{
    /// <summary>
    /// Опции условия для открытия окна проифля
    /// </summary>
    public enum OpeningCondition
    {
        /// <summary>
        /// Открыть окно без проверки существования окна
        /// </summary>
        ForceOpen = 0,

        /// <summary>
        /// Не открывать, если окна уже существует
        /// </summary>
        OpenIfNotCreated = 1,
    }

    public interface IProfileOpeningCondition
    {
        OpeningCondition Condition { get; }
    }
}
