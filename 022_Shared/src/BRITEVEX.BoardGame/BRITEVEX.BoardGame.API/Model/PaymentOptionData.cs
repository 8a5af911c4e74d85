/*
 * Payment option identified by its sku_id together with its price.
 */
namespace BRITEVEX.BoardGame.API.Model {
    public class PaymentOptionData {
        public int sku_id;

        public double price;
    }
}
