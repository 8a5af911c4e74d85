/*
 * Parses a SKU detail JSON string into product id, type, price, title and description, and keeps
 * the original string for ToString.
 */
using Newtonsoft.Json.Linq;

namespace InAppPurchases.GooglePlay
{
    public class SkuDetail
    {
        public SkuDetail(string json)
        {
            Json = json;
            // Invalid JSON throws here, while absent keys leave the matching property null. Price
            // is kept as the store's text, not as a number.
            var o = JObject.Parse(json);
            ProductId = (string)o["productId"];
            Type = (string)o["type"];
            Price = (string)o["price"];
            Title = (string)o["title"];
            Description = (string)o["description"];
        }

        public string Json { get; private set; }
        public string ProductId { get; private set; }
        public string Type { get; private set; }
        public string Price { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return "SkuDetail: " + Json;
        }
    }
}
