namespace BRITEVEX.BoardGame.API.Model {
    /// <summary>A payment page option as the board game ("Snakes" topic, GetPaymentRewards) knows it: its sku and price.</summary>
    public class PaymentOptionData {
        public int sku_id;

        public double price;
    }
}
