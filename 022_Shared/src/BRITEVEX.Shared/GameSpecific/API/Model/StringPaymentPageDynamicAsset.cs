/*
 * Wraps a string as a payment page dynamic asset and returns it untyped through Raw, with its
 * asset type. Dispose is empty, since the class holds only the string and the type.
 */
using System;
using BRITEVEX.DynamicAssets;

namespace PaymentPageTemplate.API.Model
{
    public class StringPaymentPageDynamicAsset : IPaymentPageDynamicAsset
    {
        private readonly string _content;
        private readonly DynamicAssetsType _type;

        public StringPaymentPageDynamicAsset(string content, DynamicAssetsType type)
        {
            _content = content;
            _type = type;
        }

        public DynamicAssetsType Type { get { return _type; } }

        public object Raw { get { return _content; } }

        public void Dispose()
        {
        }
    }
}
