namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// Список ключей для дополнительной информации
    /// </summary>
    public static class PaymentPageAdditionalParam
    {
        public const string Token = "token";
        public const string AttributeId = "attributeId";
    }
}
