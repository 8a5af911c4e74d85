namespace BRITEVEX.Payments.API.EventBus
{
    /// <summary>
    /// Топик для wayЛО для SM.Payments.API
    /// </summary>
    public static class SmPaymentsEventBusTopic
    {
        public const string SmPayments = "SM.Payments.API";
    }
}
