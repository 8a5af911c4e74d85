using System.Collections.Generic;

namespace JsonParser.Contract
{
    /// <summary>A JSON value: object, array or plain value. Enumerates an array's items (an object's property values).</summary>
    public interface IJsonToken : IEnumerable<IJsonToken>
    {
        /// <summary>An object's property by name or an array's item by index; null when there is none.</summary>
        IJsonToken this[object key] { get; }

        T ToObject<T>();
    }
}
