/*
 * Produces the string-keyed dictionary that FastData.TryConvert passes on to an
 * IFastDeserializable target.
 */
using System.Collections.Generic;

namespace EventBus.Events.Data
{
    public interface IFastSerializable
    {
        IDictionary<string, object> Serialize();
    }
}
