namespace BRITEVEX.Relogin.API.Events
{
    /// <summary>
    /// Name with parameters and description
    /// </summary>
    public static class ReloginEventBusEvents
    {
        /// <summary>
        /// Request for relogin
        /// Параметры: source: requester identifier
        /// Результаты:
        /// 2) Если успешно - OnSuccess() и сам Event приедет в ррс.
        /// </summary>
        public const string ReloginEvent = "ReloginEvent";
    }
}
