/*
 * Fills an object from a string-keyed dictionary; FastData.TryConvert creates the object with its
 * parameterless constructor and then calls this.
 */
using System.Collections.Generic;

namespace EventBus.Events.Data
{
    public interface IFastDeserializable
    {
        void Deserialize(IDictionary<string, object> data);
    }
}
