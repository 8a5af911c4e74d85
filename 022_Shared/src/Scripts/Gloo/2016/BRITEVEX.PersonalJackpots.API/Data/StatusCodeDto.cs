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
        // value chosen
        ExpiredContext = 7,
        BetValidationError = 8
    }
}
