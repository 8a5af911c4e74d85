/*
 * Attribute for fields and properties that gives the JSON name to use for that member.
 */
using System;

namespace Evtero.Json
{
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
