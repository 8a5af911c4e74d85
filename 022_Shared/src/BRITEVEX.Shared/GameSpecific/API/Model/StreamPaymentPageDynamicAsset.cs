/*
 * Wraps a stream as a payment page dynamic asset and exposes it untyped through Raw, alongside its
 * asset type. The constructor calls AddReference on the stream, and Dispose calls Release before
 * disposing the stream itself.
 */
using System;
using System.IO;
using Evtero.Utils;
using BRITEVEX.DynamicAssets;

namespace PaymentPageTemplate.API.Model
{
    public class StreamPaymentPageDynamicAsset : IPaymentPageDynamicAsset
    {
        private readonly Stream _stream;
        private readonly DynamicAssetsType _type;

        public StreamPaymentPageDynamicAsset(Stream stream, DynamicAssetsType type)
        {
            _stream = stream;
            _stream.AddReference();

            _type = type;
        }

        public DynamicAssetsType Type { get { return _type; } }

        public object Raw { get { return _stream; } }

        public void Dispose()
        {
            _stream.Release();
            _stream.Dispose();
        }
    }
}
