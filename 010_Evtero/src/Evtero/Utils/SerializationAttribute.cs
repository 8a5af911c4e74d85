/*
 * Marks a field or property with a name for serialization; the attribute itself only stores that
 * name.
 */
using System;

namespace Evtero.Utils
{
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
