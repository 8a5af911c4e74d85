/*
 * Marks a member to fill from JSON; a null Name means the member's own name.
 */
using System;

namespace Evtero.JSON
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JSONValueAttribute : Attribute
    {
        public string Name { get; set; }

        public JSONType Type { get; set; }

        public bool IsRequired { get; set; }
    }
}
