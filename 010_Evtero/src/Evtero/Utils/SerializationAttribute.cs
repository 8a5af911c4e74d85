using System;

namespace Evtero.Utils
{
    /// <summary>Names the key under which a field of an event-bus DTO is serialized.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SerializationAttribute : Attribute
    {
        public SerializationAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
