namespace BRITEVEX.PersonalJackpots.API.Data
{
    /// <summary>
    /// Статусы работы сервиса
    /// </summary>
    public enum StatusCodeDto
    {
        /// <summary>
        /// Успешная операция
        /// </summary>
        Success = 0,
        /// <summary>
        /// Сервис недоступен
        /// </summary>
        ErrorServiceNotAvailable = 1,
        /// <summary>
        /// Ошибка валидации
        /// </summary>
        ErrorReceivedInvalidResponse = 2,
        /// <summary>
        /// Ключ уже существует
        /// </summary>
        ErrorKeyExist = 3,
        /// <summary>
        /// Ключ не найден
        /// </summary>
        ErrorKeyNotFound = 4,
        /// <summary>
        /// Получены пустые данные
        /// </summary>
        ErrorReceivedEmptyData = 5,
        /// <summary>
        /// Ошибка при работе с groupKey
        /// </summary>
        ErrorGroupKeyInvalid = 6,
        // the machine's personal jackpot context has expired; the bet failed the service's validation
        // (PersonalJackpotsComponent goes back to the lobby on either): value chosen: no file of the sources gives it
        ExpiredContext = 7,
        BetValidationError = 8
    }
}
