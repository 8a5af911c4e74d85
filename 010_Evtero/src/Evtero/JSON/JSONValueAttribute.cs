using System;

namespace Evtero.JSON
{
    /// <summary>
    /// Marks a field or property read by <see cref="JsonDeserializer"/> from the JSON key <see cref="Name"/>
    /// ("a:b" reads key b of the object under key a). A missing key leaves the member's value as it stands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JSONValueAttribute : Attribute
    {
        public string Name { get; set; }

        public JSONType Type { get; set; }

        public bool IsRequired { get; set; }
    }
}
