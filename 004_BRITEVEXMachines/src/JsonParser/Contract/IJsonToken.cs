/*
 * Enumerable JSON token with an indexer by key and a typed conversion.
 */
using System.Collections.Generic;

namespace JsonParser.Contract
{
    public interface IJsonToken : IEnumerable<IJsonToken>
    {
        IJsonToken this[object key] { get; }

        T ToObject<T>();
    }
}
