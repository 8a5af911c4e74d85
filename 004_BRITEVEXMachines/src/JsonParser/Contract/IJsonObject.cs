/*
 * A JSON token whose properties can be enumerated.
 */
using System.Collections.Generic;

namespace JsonParser.Contract
{
    public interface IJsonObject : IJsonToken
    {
        IEnumerable<IJsonProperty> Properties();
    }
}
