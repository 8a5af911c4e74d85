using System;

namespace Evtero.Json
{
    /// <summary>Names the JSON key of a field or property read by <see cref="JsonDeserializer"/>.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonMemberAttribute : Attribute
    {
        public JsonMemberAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
